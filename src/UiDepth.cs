/*
 * Sets draw order once, in Start: a UI object gets a Canvas, added if missing, with override
 * sorting so order applies; otherwise every child Renderer gets order. Later changes to order have
 * no effect.
 */
using UnityEngine;

public class UiDepth : MonoBehaviour
{
		public int order;
		public bool isUI = true;

		void Start ()
		{
				if (isUI) {
						Canvas panel = GetComponent<Canvas> ();
			
						if (panel == null) {
								panel = gameObject.AddComponent<Canvas> ();
						}
						panel.overrideSorting = true;
						panel.sortingOrder = order;
				} else {
						Renderer[] rendModel = GetComponentsInChildren<Renderer> ();
			
						foreach (Renderer r in rendModel) {
								r.sortingOrder = order;
						}
				}
		}
}
