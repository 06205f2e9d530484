using UnityEngine;

public class QuickPlayWin : WindowBase
{
}
