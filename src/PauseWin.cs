using UnityEngine;

public class PauseWin : WindowBase
{
}
