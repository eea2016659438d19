/// <summary>
/// Every value but None indexes CoreUI.cutsceneObjects.
/// </summary>
public enum CutsceneObjects
{
	None,
	Staircase,
}
