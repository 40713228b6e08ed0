/*
 * Extension methods on Transform: a depth-first name search through a hierarchy, and a reset of a
 * transform to origin position, identity local rotation and unit local scale.
 */
using UnityEngine;

public static class Extensions
{
	public static Transform FindChildByName(this Transform t, string name)
	{
        if (t.name == name)
        {
            return t;
        }
 
        int n = t.childCount;
        for (int i = 0; i < n; i++)
        {
            var result = FindChildByName(t.GetChild(i), name);
            if (result != null)
            {
                return result;
            }
        }

        return null;
	}

	public static void ResetTransformation( this Transform trans )
	{
	   trans.position = Vector3.zero;
	   trans.localRotation = Quaternion.identity;
	   trans.localScale = Vector3.one;
	}
}
