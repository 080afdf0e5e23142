/*
 * Paged manual: the page is chosen by shifting the texture horizontally, and clicking right or
 * left of the object's position turns pages. Show and Hide move it between showPosition and the
 * position recorded in Start.
 */
using UnityEngine;

public class Manual : MonoBehaviour {
	public bool mouseOver;
	public int currentPage;
	Vector2 originalPosition;
	public Vector2 showPosition;
	int pageCount = 5;
	/// <summary>
	/// The texture offset for a page is pageSize times currentPage. For example, page 5 gives about
	/// 0.833.
	/// </summary>
	float pageSize = 0.1666f;
	// Use this for initialization
	void Start () {
		currentPage = 0;
		originalPosition = transform.position;
		mouseOver = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(mouseOver && Input.GetMouseButtonDown(0))
		{
			Vector2 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// currentPage stays within 0 to pageCount, giving six offsets. A click exactly at the
			// object's x changes nothing.
			if(mouse.x > transform.position.x && currentPage < pageCount)
			{
				currentPage++;
        		renderer.material.SetTextureOffset("_MainTex", new Vector2(pageSize*currentPage, 0.0f));
			}
			else if(mouse.x < transform.position.x && currentPage > 0)
			{
				currentPage--;
        		renderer.material.SetTextureOffset("_MainTex", new Vector2(pageSize*currentPage, 0.0f));
			}
		}
	}

	public void Show() {
		transform.position = showPosition;				
	}

	public void Hide() {
		transform.position = originalPosition;
	}

	void OnMouseEnter()
	{
		mouseOver = true;
	}

	void OnMouseExit()
	{
		mouseOver = false;
	}
}
