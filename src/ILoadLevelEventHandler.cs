using System.Collections.Generic;

/// <summary>
/// Interface to be implemented by behaviours that want to handle
/// LoadLevel() events differently than the default.
/// </summary>
public interface ILoadLevelEventHandler
{
    /// <summary>
    /// Implementation of this method will be called by Vuforia
    /// when an existing trackable will be kept after a LoadLevel()
    /// </summary>
    void OnLevelLoaded(IEnumerable<TrackableBehaviour> keptAliveTrackables);

    /// <summary>
    /// Implementation of this method will be called by Vuforia
    /// when an existing trackable would be duplicated after a LoadLevel()
    /// and instead is disabled.
    /// </summary>
    void OnDuplicateTrackablesDisabled(IEnumerable<TrackableBehaviour> disabledTrackables);
}
