/// <summary>
/// Implemented by the scripts that act when their object is touched; onTouchAction_FOR_CAMERA calls actionToRun.
/// </summary>
public interface IonTouchAction
{
	void actionToRun();
}
