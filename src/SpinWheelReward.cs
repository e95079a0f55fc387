/*
 * Serializable prize entry for the reward wheel: an icon, item strings and a weight.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpinWheelReward
{
    public Sprite icon;
    public List<string> items = new List<string>();
    public int probability = 1;
}
