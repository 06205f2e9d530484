using UnityEngine;

public class HalfTimeWin : WindowBase
{
}
