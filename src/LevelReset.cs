/*
 * Reloads the scene at index 0 among the loaded scenes whenever this object receives a pointer
 * click.
 */
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelReset : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick (PointerEventData data) {
		SceneManager.LoadScene (SceneManager.GetSceneAt (0).name);
	}

	// Update is called once per frame
	private void Update () {
	}
}
