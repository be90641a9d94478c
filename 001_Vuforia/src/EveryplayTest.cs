using UnityEngine;

/// <summary>
/// Holds the recording state that UIHandler reads and stops Everyplay's recording.
/// </summary>
public class EveryplayTest : MonoBehaviour
{
	public bool isVideoRecording = false;

	public void RecordVideoStop()
	{
		Everyplay.StopRecording();
		isVideoRecording = false;
	}
}
