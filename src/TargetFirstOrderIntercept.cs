using UnityEngine;

public class TargetFirstOrderIntercept : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// Returns the point to aim at so that a shot at shotSpeed meets the target, using motion
	/// relative to the shooter.
	/// </summary>
	public static Vector3 FirstOrderIntercept ( 
                 Vector3 shooterPosition, 
                 Vector3 shooterVelocity, 
                 float shotSpeed, 
                 Vector3 targetPosition, 
                 Vector3 targetVelocity )
	{
		Vector3 targetRelativePosition = targetPosition - shooterPosition ;
		Vector3 targetRelativeVelocity = targetVelocity - shooterVelocity ;
		var t = FirstOrderInterceptTime( 
     			shotSpeed, 
     			targetRelativePosition, 
     			targetRelativeVelocity ) ;
		return targetPosition + t*( targetRelativeVelocity ) ;
	}
	
	public static float FirstOrderInterceptTime ( 
                 float shotSpeed, 
                 Vector3 targetRelativePosition, 
                 Vector3 targetRelativeVelocity )
	{
		var velocitySquared = targetRelativeVelocity.sqrMagnitude ;
		// With a near-stationary relative target, time 0 means aiming at its current position.
		if( velocitySquared < 0.001f ) return 0f ;
		
		// Solves |P + V·t| = shotSpeed·t, which gives (V·V − s²)t² + 2(V·P)t + P·P = 0.
		var a = velocitySquared - shotSpeed*shotSpeed ;
		
		//handle similar velocities
		if (Mathf.Abs(a) < 0.001f) {
			// With a near zero the equation is linear, so t = −c / b.
			var t = -targetRelativePosition.sqrMagnitude /
				( 
					2*Vector3.Dot( 
						targetRelativeVelocity, 
						targetRelativePosition 
					) 
				) ;
			return Mathf.Max( t, 0f ) ; //don't shoot back in time
		}
		
		var b = 2*Vector3.Dot( targetRelativeVelocity, targetRelativePosition ) ;
		var c = targetRelativePosition.sqrMagnitude ;
		var determinant = b*b - 4*a*c ;
		
		// The smallest positive root is the earliest hit.
		if (determinant > 0) { //determinant > 0! two intercept paths (most common)
			var t1 = ( -b + Mathf.Sqrt( determinant ) )/( 2*a ) ;
			var t2 = ( -b - Mathf.Sqrt( determinant ) )/( 2*a ) ;
			if( t1 > 0 ){
				if( t2 > 0 ) return Mathf.Min( t1, t2 ) ; //both are positive
				else return t1 ; //only t1 is positive
			}else {
				return Mathf.Max( t2, 0 ) ; //don't shoot back in time
			}
		} else if (determinant < 0) //determinant < 0! no intercept path
		{
			// With no real solution, time 0 makes the caller aim at the target's current position.
			return 0f ;
		} else //determinant = 0! one intercept path (pretty much never happens)
		{
			return Mathf.Max( -b/( 2*a ), 0 ) ; //don't shoot back in time
		}
	}
}
