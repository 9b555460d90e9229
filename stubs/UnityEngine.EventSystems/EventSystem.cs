// Stand-in for UnityEngine.EventSystems (UIBehaviour, EventSystem): the current event system and its selected object.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		GameObject selected;

		public GameObject currentSelectedGameObject { get { return selected; } }

		public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

		void OnEnable() { current = this; }

		void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}
}
