using UnityEngine;

/// <summary>
/// A click on this object's collider activates lianjie and all its children.
/// </summary>
public class shopcuxiao2 : MonoBehaviour 

{
	

	public GameObject lianjie;
	public iap_con iap_con;
	public static int znzbaoshi;
	/// <summary>
	/// This class neither reads nor writes these static counters; any other class can reach them
	/// through the type name.
	/// </summary>
	public static int kapailv2;
	
	public static int kapailv3;
	
	public static int kapailv4;
	
	public static int kapailv5;
	public static int kapailan1;
	public static int kapailan2;
	public static int kapailan3;
	public static int kapailan4;
	public static int kapailan5;
	public static int kapaihong1;
	public static int kapaihong2;
	public static int kapaihong3;
	public static int kapaihong4;
	public static int kapaihong5;
	
	
	public static int xiongsuipian;
	public static int xuejinglingsuipian;
	public static int youlingsuipian;
	public static int maosuipian;
	public static int luxingniaosuipian;
	public static int tianesuipian;
	public static int feimasuipian;
	public static int yunsuipian;
	public static int saobaosuipian;
	public static int zhusuipian;
	public static int zhadansuipian;
	public static int ufosuipian;
	public static int bianfusuipian;
	public static int huolongsuipian;
	public static int binglongsuipian;
	
	/// <summary>
	/// These GameObject fields are assigned in the inspector, but OnMouseDown uses only lianjie.
	/// </summary>
	public  GameObject zhifuchenggong;
	public  GameObject guanbigouxuan;
	public GameObject guanbipengzhuang;
	public GameObject mianbanguanbi;
	
	void OnMouseDown()
	{
		
		// SetActiveRecursively also turns on every child of lianjie, not only the object itself.
		lianjie.SetActiveRecursively(true);
		
	}
}
