using UnityEngine;

public class ChampionShipInfoWin : WindowBase
{
}
