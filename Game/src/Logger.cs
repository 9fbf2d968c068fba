/*
 * Static switches decide which severities reach Unity's Debug log. Each switch is false until
 * InitLogger runs, so messages are dropped before then.
 */
using System;
using UnityEngine;

public static class Logger
{
	private static Boolean DoLogInfo{ get; set; } 
	private static Boolean DoLogWarnings{ get; set; }
	private static Boolean DoLogErrors{ get; set; }
	public static void InitLogger(Boolean DoLogInfo, Boolean DoLogWarnings, Boolean DoLogErrors)
	{
		Logger.DoLogInfo = DoLogInfo;
		Logger.DoLogWarnings = DoLogWarnings;
		Logger.DoLogErrors=DoLogErrors;
	}
	
	public static void LogInfo(string text)
	{
		if (DoLogInfo)
			Debug.Log(text);
	}
	public static void LogWarning(string text)
	{
		if (DoLogWarnings)
			Debug.LogWarning(text);
	}
	public static void LogError(string text)
	{
		if (DoLogErrors)
			Debug.LogError(text);
	}
}
