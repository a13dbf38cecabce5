// An object an ObjectPool hands out again once it is no longer active.
public interface IPoolableObject {
	void Dispose();
	/// <summary>
	/// While this returns true the object stays in use and is not handed out again.
	/// </summary>
	bool IsActive();
	IPoolableObject Clone();
}
