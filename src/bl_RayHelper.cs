using UnityEngine;

public class bl_RayHelper : MonoBehaviour
{
    public float DistanceCheck = 50;
    private bl_Hud cacheHud = null;
    void Start()
    {
       
    }

    void Update()
    {
        RaycastHit hit;
        Vector3 dir = transform.forward;
        // This debug line is one unit long, not DistanceCheck.
        Debug.DrawRay(transform.position, dir, Color.green);
        if (Physics.Raycast(transform.position,dir, out hit, DistanceCheck))
        {
            if (hit.transform.GetComponent<bl_Hud>() != null)
            {
                // Only huds flagged ShowDynamically are shown and cached.
                if (hit.transform.GetComponent<bl_Hud>().HudInfo.ShowDynamically)
                {
                    // A hud left for another one is hidden first.
                    if (cacheHud != null && cacheHud != hit.transform.GetComponent<bl_Hud>())
                    {
                        cacheHud.Hide();
                    }
                    cacheHud = hit.transform.GetComponent<bl_Hud>();
                    cacheHud.Show();
                }
            }
                 
        }
        else
        {
            // Besides a switch to another dynamic hud, the cached hud is hidden only when the ray
            // hits nothing at all.
            if (cacheHud != null)
            {
                cacheHud.Hide();
                cacheHud = null;
            }
        }
    }

}
