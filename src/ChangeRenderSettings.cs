/*
 * Copies serialized fog settings into the global RenderSettings on Start, in the editor as well as
 * in play mode, or on demand from the Apply context-menu entry.
 */
using UnityEngine;

/// <summary>
/// Change render settings.
/// </summary>
[ExecuteInEditMode]
public class ChangeRenderSettings : MonoBehaviour {

	[SerializeField]
	private bool _fogEnabled = true;

	[SerializeField]
	private Color _fogColor = Color.white;

	[SerializeField]
	private FogMode _fogMode = FogMode.Linear;
	
	[SerializeField]
	private float _fogStartDistance = 1000f;
	
	[SerializeField]
	private float _fogEndDistance = 10000f;

	void Start () {
		Apply();
	}

	[ContextMenu("Apply")]
	private void Apply() {
		// In play mode, fog is on only when both this flag and App.Quality.LevelFog allow it; the
		// editor ignores the quality flag.
		if (Application.isPlaying) {
			RenderSettings.fog = App.Quality.LevelFog && _fogEnabled;
		}
		else {
			RenderSettings.fog = _fogEnabled;
		}
		RenderSettings.fogColor = _fogColor;
		RenderSettings.fogMode = _fogMode;
		RenderSettings.fogStartDistance = _fogStartDistance;
		RenderSettings.fogEndDistance = _fogEndDistance;
	}
}
