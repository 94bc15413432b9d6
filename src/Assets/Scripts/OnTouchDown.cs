/*
 * Forwards new touches as clicks: each touch that begins this frame casts a ray from the main
 * camera and sends OnMouseDown to the object it hits, with no receiver required.
 */
using UnityEngine;

public class OnTouchDown : MonoBehaviour
{
    void Update()
    {
        RaycastHit hit = new RaycastHit();
        for(int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began ) )
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                if (Physics.Raycast(ray, out hit))
                {
                    hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
