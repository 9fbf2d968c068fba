/*
 * A static flag and counter coordinate sector spawning. A trigger sets readiness, the generator
 * consumes it, and each created sector moves the next spawn 75 units along x.
 */
using System;
using UnityEngine;

public static class InfiniteGeneratorStateManager
{
	private static bool createSectorOK
	{
		get;
		set;
	}
	private static int sectorsCreated
	{
		get;
		set;
	}

	public static void SetReadyToCreateSector()
	{
		createSectorOK = true;
	}
	public static void SetSectorCreated()
	{
		sectorsCreated +=1;
		createSectorOK = false;
	}
	public static Boolean GetSectorCreationReadiness()
	{
		return createSectorOK;
	}
	public static Vector3 GetNextSectorPosition()
	{
		// The first call gives (0,0,0); after two sectors it gives (150,0,0).
		return new Vector3(75*sectorsCreated, 0, 0);
	}
}
