/*
 * Holds an iap_con reference; its mouse-down handler does nothing.
 */
using UnityEngine;

public class shopbaoshi1 : MonoBehaviour {

	public iap_con iap_con;




	void  OnMouseDown()
	{
		
	
		
	}
}
