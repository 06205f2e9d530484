/*
 * Plays a per-stadium camera animation chosen by the current pitch index. Init freezes the camera
 * on the clip's opening pose, and ShowAnim plays it.
 */
#region

using UnityEngine;

#endregion

public class CameraAnim : MonoBehaviour
{
    public string[] animName = new string[4] { "cam1", "cam2", "cam3", "cam4" };

    public void Init()
    {
        // PitchIdx is 1-based: pitch 1 uses "cam1", and an index outside the four names throws.
        int stadiumId = GlobalData.PitchIdx - 1;
        animation[animName[stadiumId]].normalizedTime = 0.01f;
        animation[animName[stadiumId]].weight = 1f;
        animation[animName[stadiumId]].enabled = true;
        // Applies the pose 1% into the clip while it is enabled, then disables the state so
        // nothing plays until ShowAnim.
        animation.Sample();
        animation[animName[stadiumId]].enabled = false;
    }

    public void ShowAnim()
    {
        int stadiumId = GlobalData.PitchIdx - 1;
        animation.Play(animName[stadiumId]);
    }
}
