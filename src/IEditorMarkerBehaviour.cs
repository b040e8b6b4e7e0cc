/// <summary>
/// Editor interface for the MarkerBehaviour
/// </summary>
public interface IEditorMarkerBehaviour : IEditorTrackableBehaviour
{
	int MarkerID { get; }
	/// <summary>
	/// Returns whether the ID was accepted.
	/// </summary>
	bool SetMarkerID(int markerID);
	void InitializeMarker(Marker marker);
}
