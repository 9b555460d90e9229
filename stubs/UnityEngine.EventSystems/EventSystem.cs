// Stand-in for UnityEngine.EventSystems (UIBehaviour, EventSystem): the current event system and its selected object (none: nothing is drawn or touched).
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get { return null; } }

		void OnEnable() { current = this; }

		void OnDisable()
		{
			if (current == this)
				current = null;
		}
	}
}
