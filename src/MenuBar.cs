using UnityEngine;

/// <summary>
/// Keeps the menu bar behaving as a group: once one menu is open, hovering another opens it and
/// closes the rest.
/// </summary>
public class MenuBar : MonoBehaviour {
	public CollapsingMenu[] Menus;
	public int lastMenuExpanded;
	public bool aMenuExpanded;
	// Use this for initialization
	void Start () {
		lastMenuExpanded = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// check if menu is open to make sure other menus are expanded
		aMenuExpanded = false;
		foreach(CollapsingMenu menu in Menus)
		{
			if(menu.IsOpenedOrOpening())
			{
				aMenuExpanded = true;
			}
		}
		
		for(int i = 0; i < Menus.Length; i++)
		{
			if(Menus[i].IsMouseOver())
			{
				lastMenuExpanded = i;
				if(aMenuExpanded) {
					Menus[i].Open();
				}
			} else if(Menus[i].IsOpenedOrOpening() && i != lastMenuExpanded) {
				// The menu last hovered stays open after the mouse leaves it.
				Menus[i].Close();
			}
		}
	}
}
