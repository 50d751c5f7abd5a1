/*
 * Empty class holding no state, with only a parameterless constructor that does nothing.
 */
using UnityEngine;
using RalsaRa;
using FistGameProtocol;

public class GameTool {

	public GameTool()
    {
    }
}
