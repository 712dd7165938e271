/*
 * A click on this object's collider activates lianjie and all its children. The static ints and
 * the other GameObject fields are declared here, but this class neither reads nor writes them.
 */
using UnityEngine;

public class shopcuxiao1 : MonoBehaviour
 { 
	

	public GameObject lianjie;
	public iap_con iap_con;
	public static int znzbaoshi;
	public static int suoxujingyan;
	public static int yincangfuzhuangdangban;


	public static int yifu18000A2;
	public static int yifu36000A3;
	
	public  GameObject zhifuchenggong;
	public  GameObject guanbigouxuan;
	public GameObject guanbipengzhuang;
	public GameObject mianbanguanbi;
	
	void OnMouseDown()
	{
		
			lianjie.SetActiveRecursively(true);
		
	}
}
