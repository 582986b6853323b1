using UnityEngine;

namespace Spine.Unity.Examples {
	/// <summary>
	/// Moves its object by the same world-space distance the mouse moves while it is dragged.
	/// Update tracks the mouse every frame, and OnMouseDrag applies the latest change in position.
	/// </summary>
	public class DraggableTransform : MonoBehaviour {
		Vector2 mousePreviousWorld;
		Vector2 mouseDeltaWorld;

		Camera mainCamera;

		void Start () {
			mainCamera = Camera.main;
		}

		void Update () {
			Vector2 mouseScreen = Input.mousePosition;
			// Setting the depth to minus the camera's z projects onto the plane at z = 0. For a
			// camera at z = -10, the depth is 10.
			Vector2 mouseWorld = mainCamera.ScreenToWorldPoint(new Vector3(mouseScreen.x, mouseScreen.y, -mainCamera.transform.position.z));
			mouseDeltaWorld = mouseWorld - mousePreviousWorld;
			mousePreviousWorld = mouseWorld;
		}

		void OnMouseDrag () {
			// The change is measured in world space, so the object stays under the cursor whatever
			// the camera zoom.
			transform.Translate(mouseDeltaWorld);
		}
	}
}
