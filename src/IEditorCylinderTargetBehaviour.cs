/// <summary>
/// Editor interface for the CylinderTargetBehaviour
/// </summary>
public interface IEditorCylinderTargetBehaviour : IEditorDataSetTrackableBehaviour, IEditorTrackableBehaviour
{
	void InitializeCylinderTarget(CylinderTarget cylinderTarget);
	/// <summary>
	/// Sizes of the top and bottom relative to the target's side length.
	/// </summary>
	void SetAspectRatio(float topRatio, float bottomRatio);
}
