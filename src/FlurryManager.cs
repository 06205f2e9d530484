/*
 * Holds two string constants naming quick play and story mode.
 */
using UnityEngine;
public class FlurryManager
{
    public const string QUICK_PLAY = "Quick Play";
    public const string STORY_MODE = "Story Mode";
}
