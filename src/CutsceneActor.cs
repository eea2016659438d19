public enum CutsceneActor
{
	SecondaryActor,
	MainActor,
}
