/// <summary>
/// Editor interface for DataSetTrackableBehaviour
/// </summary>
public interface IEditorDataSetTrackableBehaviour : IEditorTrackableBehaviour
{
	string DataSetName { get; }
	string DataSetPath { get; }
	/// <summary>
	/// Returns whether the path was accepted.
	/// </summary>
	bool SetDataSetPath(string dataSetPath);
}
