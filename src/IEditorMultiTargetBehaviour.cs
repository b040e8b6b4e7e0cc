/// <summary>
/// Editor interface for the MultiTargetBehaviour
/// </summary>
public interface IEditorMultiTargetBehaviour : IEditorDataSetTrackableBehaviour, IEditorTrackableBehaviour
{
	/// <summary>
	/// Binds the behaviour to the given runtime target.
	/// </summary>
	void InitializeMultiTarget(MultiTarget multiTarget);
}
