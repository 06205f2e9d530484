/*
 * Holds the exit dialog's two movable blocks and its three buttons.
 */
using UnityEngine;

public class ExitView : WindowView
{
    public Transform upObj;
    public Transform lowerObj;

    public GameObject yesBt;
    public GameObject moreGameBt;
    public GameObject noBt;
}
