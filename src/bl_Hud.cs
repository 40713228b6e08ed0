using UnityEngine;


/// <summary>
/// Class that manage HudInfo parameters
/// </summary>
public class bl_Hud : MonoBehaviour
{
    public bl_HudInfo HudInfo; /// instance of hud info class that handler all settings for hud
    void Start()
    {
        // Without a bl_HudManager instance at Start, no hud is created, and Show and Hide do
        // nothing.
        if (bl_HudManager.instance != null)
        {
            // Defaults the tracked target to this object.
            if(HudInfo.m_Target == null)
            {
                //Set the target if needed
                HudInfo.m_Target = GetComponent<Transform>();
            }
            // Dynamic huds start hidden until Show is called, for example by bl_RayHelper.
            if (HudInfo.ShowDynamically)
            {
                //if need show on visible
                //hide the hud first
                HudInfo.Hide = true;
            }
            //Call the HudManager to instantiate the hud
            bl_HudManager.instance.CreateHud(HudInfo);
        }
        else
        {
            Debug.LogError("Need have a Hud Manager in scene");
        }
    }

    /// <summary>
    /// Show Hud
    /// </summary>
    public void Show()
    {
        if (bl_HudManager.instance != null)
        {
            bl_HudManager.instance.HideStateHud(HudInfo, false);
        }
    }

    /// <summary>
    /// Hide Hud
    /// </summary>
    public void Hide()
    {
        if (bl_HudManager.instance != null)
        {
            bl_HudManager.instance.HideStateHud(HudInfo, true);
        }
    }
}
