/*
 * Static holders for the menu objects found in MenuManager.Start, so button handlers can show and
 * hide them. They stay null until that lookup runs.
 */
using UnityEngine;

public static class MenuSession
{
	public static GameObject ButtonStart {
		get;
		set;
	}
	public static GameObject ButtonHelp {
		get;
		set;
	}
	public static GameObject ButtonExit {
		get;
		set;
	}
	public static GameObject HelpText {
		get;
		set;
	}
	public static GameObject ButtonVisitSite {
		get;
		set;
	}
	public static GameObject ButtonCloseHelp {
		get;
		set;
	}
	public static GameObject ButtonHelpStart {
		get;
		set;
	}
}
