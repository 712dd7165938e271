/*
 * Polls a purchase status code that other code stores in PlayerPrefs, checking it every frame.
 * Codes 1 to 4 do the same thing: they reset the status, take the amounts shown in the meiyuan and
 * youxihuobi labels, store them, show the success object, and add the youxihuobi amount to the
 * player's gold before saving. Codes 5 and 1000 reset the status and show the success object, and
 * hide guan1 to guan3 and Loading only when all three guan objects are assigned. Any other code is
 * ignored.
 */
using UnityEngine;

public class iap_con : MonoBehaviour 

{
	public static int zhifuchenggonghuiing;
	
	public GameObject guan1;
	public GameObject guan2;
	public GameObject guan3;
	public GameObject Loading;
	public UILabel meiyuan;
	public static int meiyuan1;
	public UILabel youxihuobi;
	public static int youxihuobi2;
	public UILabel chenggong;
	
	public GameObject chenggongkaiguan;
	// Use this for initialization
	void  Start () 
	{
		// Resetting on start means a status code left over from an earlier run is not acted on.
		zhifuchenggonghuiing=0;
		PlayerPrefs.SetInt("zhifuchenggonghuiing",zhifuchenggonghuiing);
	}

	// Update is called once per frame
	void Update () 
	{
		zhifuchenggonghuiing=PlayerPrefs.GetInt("zhifuchenggonghuiing",0);
		if(zhifuchenggonghuiing==1)
		{


			// The status is cleared first, so this credit happens once per code.
			zhifuchenggonghuiing=0;
			PlayerPrefs.SetInt("zhifuchenggonghuiing",zhifuchenggonghuiing);
			meiyuan1=PlayerPrefs.GetInt("meiyuan1",0);
			youxihuobi2=PlayerPrefs.GetInt("youxihuobi2",0);
			
			// The values just read from PlayerPrefs are replaced here by the numbers shown in the
			// labels; label text that isn't an integer makes int.Parse throw.
			meiyuan1=int.Parse(meiyuan.text);
			youxihuobi2=int.Parse(youxihuobi.text);
			
			PlayerPrefs.SetInt("meiyuan1",meiyuan1);
			PlayerPrefs.SetInt("youxihuobi2",youxihuobi2);
			
			chenggongkaiguan.SetActive(true);
			chenggong.text="Money+"+youxihuobi2;
			// For example, with 100 gold and youxihuobi showing "50", the gold becomes 150 and the
			// label reads "Money+50".
			UserData.Instance.player_gold_num = UserData.Instance.player_gold_num+youxihuobi2;
			GameData.Instance.WriteUserData();
			Loading.SetActiveRecursively(false);
		}
		else if(zhifuchenggonghuiing==2)
		{


			// Does exactly the same as code 1.
			zhifuchenggonghuiing=0;
			PlayerPrefs.SetInt("zhifuchenggonghuiing",zhifuchenggonghuiing);
			meiyuan1=PlayerPrefs.GetInt("meiyuan1",0);
			youxihuobi2=PlayerPrefs.GetInt("youxihuobi2",0);
			
			meiyuan1=int.Parse(meiyuan.text);
			youxihuobi2=int.Parse(youxihuobi.text);
			
			PlayerPrefs.SetInt("meiyuan1",meiyuan1);
			PlayerPrefs.SetInt("youxihuobi2",youxihuobi2);
			
			chenggongkaiguan.SetActive(true);
			chenggong.text="Money+"+youxihuobi2;
			UserData.Instance.player_gold_num = UserData.Instance.player_gold_num+youxihuobi2;
			GameData.Instance.WriteUserData();
			Loading.SetActiveRecursively(false);
		}

		else if(zhifuchenggonghuiing==3)
		{


			// Does exactly the same as code 1.
			zhifuchenggonghuiing=0;
			PlayerPrefs.SetInt("zhifuchenggonghuiing",zhifuchenggonghuiing);
			meiyuan1=PlayerPrefs.GetInt("meiyuan1",0);
			youxihuobi2=PlayerPrefs.GetInt("youxihuobi2",0);
			
			meiyuan1=int.Parse(meiyuan.text);
			youxihuobi2=int.Parse(youxihuobi.text);
			
			PlayerPrefs.SetInt("meiyuan1",meiyuan1);
			PlayerPrefs.SetInt("youxihuobi2",youxihuobi2);
			
			chenggongkaiguan.SetActive(true);
			chenggong.text="Money+"+youxihuobi2;
			UserData.Instance.player_gold_num = UserData.Instance.player_gold_num+youxihuobi2;
			GameData.Instance.WriteUserData();
			Loading.SetActiveRecursively(false);
		}

		else if(zhifuchenggonghuiing==4)
		{


			// Does exactly the same as code 1.
			zhifuchenggonghuiing=0;
			PlayerPrefs.SetInt("zhifuchenggonghuiing",zhifuchenggonghuiing);
			
			meiyuan1=PlayerPrefs.GetInt("meiyuan1",0);
			youxihuobi2=PlayerPrefs.GetInt("youxihuobi2",0);
			
			meiyuan1=int.Parse(meiyuan.text);
			youxihuobi2=int.Parse(youxihuobi.text);
			
			PlayerPrefs.SetInt("meiyuan1",meiyuan1);
			PlayerPrefs.SetInt("youxihuobi2",youxihuobi2);
			
			chenggongkaiguan.SetActive(true);
			chenggong.text="Money+"+youxihuobi2;
			UserData.Instance.player_gold_num = UserData.Instance.player_gold_num+youxihuobi2;
			GameData.Instance.WriteUserData();
			Loading.SetActiveRecursively(false);
		}

		else if(zhifuchenggonghuiing==5)
		{
			zhifuchenggonghuiing=0;
			PlayerPrefs.SetInt("zhifuchenggonghuiing",zhifuchenggonghuiing);
			
			chenggongkaiguan.SetActive(true);
			
			// If any guan object is unassigned, Loading also stays active.
			if(guan1!=null&&guan2!=null&&guan3!=null)
			{
				guan1.SetActiveRecursively(false);
				guan2.SetActiveRecursively(false);
				guan3.SetActiveRecursively(false);
				Loading.SetActiveRecursively(false);
			}
		}
		else if(zhifuchenggonghuiing==1000)
		{
			// Does the same as code 5.
			zhifuchenggonghuiing=0;
			PlayerPrefs.SetInt("zhifuchenggonghuiing",zhifuchenggonghuiing);
			chenggongkaiguan.SetActive(true);

			if(guan1!=null&&guan2!=null&&guan3!=null)
			{
				guan1.SetActiveRecursively(false);
				guan2.SetActiveRecursively(false);
				guan3.SetActiveRecursively(false);
				Loading.SetActiveRecursively(false);
			}
		}

		
	}
	
	
}
