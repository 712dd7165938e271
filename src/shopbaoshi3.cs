/*
 * A click on this object's collider activates lianjie and all its children; the click does nothing
 * else.
 */
using UnityEngine;

public class shopbaoshi3 : MonoBehaviour {

	
	public iap_con iap_con;


	public static int znzbaoshi;



	public  GameObject lianjie;
	public  GameObject zhifuchenggong;
	public  GameObject guanbigouxuan;
	public GameObject guanbipengzhuang;
	

	
	void OnMouseDown()
	{
		
		
		lianjie.SetActiveRecursively(true);		
		
	}
}
