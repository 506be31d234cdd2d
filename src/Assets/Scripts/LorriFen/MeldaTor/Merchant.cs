/*
 * Fades a prompt in and out as the player enters and leaves this merchant's 2D trigger. It also
 * exposes whether the player is inside, so the MenuMerchant sibling can open. While that menu is
 * open the prompt is faded out, and it only fades back in on a later trigger entry with the menu
 * closed.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor
{
public class Merchant : MonoBehaviour {

	private bool playerInMerchant;
	private Renderer _messageRenderer;
	private MenuMerchant _menu;
	public float fadeMessageSpeed = 5;

	// Use this for initialization
	void Start () {
        // Expects the MenuMerchant to be the previous sibling, the reverse of MenuMerchant's
        // lookup.
        _menu = transform.parent.GetChild(transform.GetSiblingIndex() - 1).GetComponent<MenuMerchant>();
	    _messageRenderer = transform.GetChild(0).GetComponent<Renderer>();
		// The prompt starts fully transparent.
		_messageRenderer.material.color = Vector4.zero;
	}

    public bool isPlayerInMerchant()
	{
	    return playerInMerchant;
	}

    void OnTriggerEnter2D(Collider2D col)
    {

        // Only colliders whose parent is tagged "Player" count.
        if (col.transform.parent != null && col.transform.parent.tag == "Player")
        {
            playerInMerchant = true;
            if (!_menu.getShowMenuMerchant())
            {
                StopCoroutine("hideMessage");
                StartCoroutine("showMessage");
            }
            else
            {
                StopCoroutine("showMessage");
                StartCoroutine("hideMessage");
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {

        if (col.transform.parent != null && col.transform.parent.tag == "Player")
        {
            playerInMerchant = false;
            StopCoroutine("showMessage");
            StartCoroutine("hideMessage");
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
            if ( _menu.getShowMenuMerchant())
            {
                StopCoroutine("showMessage");
                StartCoroutine("hideMessage");
            }
    }

	/// <summary>
	/// Moves alpha toward 1 by the fraction fadeMessageSpeed * deltaTime each frame. At speed 5
	/// with 0.02 s frames, 0 becomes 0.1 and then 0.19. The loop ends once alpha reaches 0.99 or
	/// more, without snapping to 1.
	/// </summary>
	IEnumerator showMessage() {
		var colorVector = new Vector4 (1f, 1f, 1f, _messageRenderer.material.color.a);
		var alpha = _messageRenderer.material.color.a;
		var waitForEndOfFrame = new WaitForEndOfFrame();
		
		while(alpha < 0.99f) {
			alpha = Mathf.Lerp(alpha, 1, fadeMessageSpeed * Time.deltaTime);
			colorVector.w = alpha;
			_messageRenderer.material.color = colorVector;
			yield return waitForEndOfFrame;
		}
	}
	
	IEnumerator hideMessage() {
		var colorVector = new Vector4 (1f, 1f, 1f, _messageRenderer.material.color.a);
		var alpha = _messageRenderer.material.color.a;
		var waitForEndOfFrame = new WaitForEndOfFrame();
		
		while(alpha > 0.01f) {
			alpha = Mathf.Lerp(alpha, 0f, fadeMessageSpeed * Time.deltaTime);
			colorVector.w = alpha;
			_messageRenderer.material.color = colorVector;
			yield return waitForEndOfFrame;
		}
		
		// Snaps to fully transparent once alpha is 0.01 or lower.
		_messageRenderer.material.color = Vector4.zero;
	}

}
	
}
