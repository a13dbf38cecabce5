// Implemented by objects that start their own animation when a HeroCinematicReactions cinematic starts.
public interface ReactToCinematic {
	/// <summary>
	/// Called from ActivateCinematicAnimation, before the cinematic Animator gets its "activate"
	/// trigger.
	/// </summary>
	void OnStartCinematic();
}
