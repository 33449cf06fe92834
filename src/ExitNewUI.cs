/*
 * Drives a quit-confirmation panel that doubles as a "More games" panel showing two promo images
 * with links. Start keeps the panel that matches GameConfigs2018.isLandScapeGame, picks its image
 * pair and destroys the other orientation's panel image. loadAllExitImages parses the remote
 * "exitimages" entry and downloads each image in a coroutine, appending sprite-and-link pairs to
 * allExitImagesAndlinks. ONorOff toggles the panel, filling it from the first two loaded pairs and
 * then shuffling the list so later openings can show a different pair. The Escape key calls
 * ONorOff only when needExitWebView is false.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class ExitNewUI : MonoBehaviour 
{
	public Image portrateImg,landscape;
	public Image img1,img2,img3,img4;
	private Image currentImg1,currentImg2;
	/// <summary>
	/// When true, the Escape key is ignored and loadAllExitImages downloads nothing.
	/// </summary>
	public bool needExitWebView = true;
	string linktoExit1,linktoExit2;
	Image currentPanel;
	[SerializeField]
	private Text headLineP,headLineL;
	[SerializeField]
	private Button btnYP,btnNP,btnYL,btnNL,mgCloseP,mgCloseL;
	int counter;
	public List<exitImageDetails> allExitImagesAndlinks = new List<exitImageDetails>();
	void Awake()
	{
		
	}

	// Use this for initialization
	void Start () 
	{
		gameObject.SetActive(true);
		if (!GameConfigs2018.isLandScapeGame)
		{
			portrateImg.gameObject.SetActive(false);
			// Destroy here removes the landscape Image component, while the portrait panel's
			// object is hidden until ONorOff shows it.
			Destroy(landscape);
			currentImg1 = img1;
			currentImg2 = img2;
			currentPanel = portrateImg;
			Debug.Log ("Destroyed LandScape..!");

		}else
		{
			landscape.gameObject.SetActive(false);
			Destroy(portrateImg);
			currentImg1 = img3;
			currentImg2 = img4;
			currentPanel = landscape;

		}
	}

	public	void setImagesAndData( Sprite texture1,  Sprite texture2,string linkto1,string linkto2)
	{
		linktoExit1 = linkto1;
		linktoExit2 = linkto2;
		currentImg1.sprite = texture1;
		currentImg2.sprite = texture2;
	}

	public	void OnClickImg1()
	{
		Debug.Log ("OnClickImg1=" + linktoExit1);
			GameConfigs2018.openURL(linktoExit1);
	}
	public	void OnClickImg2()
	{
		Debug.Log ("OnClickImg2=" + linktoExit2);

			GameConfigs2018.openURL(linktoExit2);
	}

	public	void OnNoClick()
	{
		Debug.Log ("OnNoClick=" + linktoExit2);

		currentPanel.gameObject.SetActive(false);
	}
	public	void OnYesClick()
	{
		Debug.Log ("OnYesClick=");
		Application.Quit();
	}
	public	void ONorOff(bool fromMoregamesButton=false)
	{
		if (currentPanel.gameObject.activeInHierarchy)
		{
			currentPanel.gameObject.SetActive(false);

		}else
		{
			Debug.Log("show it..!"+allExitImagesAndlinks.Count);
			Sprite  pic1 = null; Sprite  pic2 = null;
			string linktoo1=string.Empty,linktoo2=string.Empty;
			
			Debug.Log("allExitImagesAndlinks.Count="+allExitImagesAndlinks.Count);
			// The loop only takes the first two entries; with one loaded pair the second image
			// gets a null sprite and an empty link, and with none loaded both do.
			for (int i=0; i<allExitImagesAndlinks.Count;i++)
			{
				if (pic1 == null)
				{
					pic1 =				allExitImagesAndlinks[i].myImg;
					linktoo1 = allExitImagesAndlinks[i].myLink;
				}else if (pic2 == null)
				{
					pic2 = allExitImagesAndlinks[i].myImg;
					linktoo2 = allExitImagesAndlinks[i].myLink;
				}
				
			}
			
			setImagesAndData(pic1,pic2,linktoo1,linktoo2);

			currentPanel.gameObject.SetActive(true);

			// The shuffle runs after the panel is filled, so this opening uses the previous order
			// and the next opening draws from the new one.
			allExitImagesAndlinks = allExitImagesAndlinks.OrderBy(x => Random.value).ToList();

			// More-games mode hides only the current orientation's Yes/No buttons but turns on
			// both close buttons; quit mode reverses this and rewrites both headlines.
			if (fromMoregamesButton)
			{
					if(GameConfigs2018.isLandScapeGame)
					{
						btnNL.gameObject.SetActive(false);
						btnYL.gameObject.SetActive(false);		
						headLineL.text = "More games";
					}else
					{
						btnNP.gameObject.SetActive(false);
						btnYP.gameObject.SetActive(false);		
						headLineP.text = "More games";

					}
				mgCloseL.gameObject.SetActive(true);
				mgCloseP.gameObject.SetActive(true);

			}else
			{
				if(GameConfigs2018.isLandScapeGame)
				{
					btnNL.gameObject.SetActive(true);
					btnYL.gameObject.SetActive(true);

				}else
				{
					btnNP.gameObject.SetActive(true);
					btnYP.gameObject.SetActive(true);
				}
			
				headLineL.text = "Do you want to Quit?";
				headLineP.text = "Do You want to Quit?";
				mgCloseL.gameObject.SetActive(false);
				mgCloseP.gameObject.SetActive(false);
			}
		}
	}
	void Update () 
	{
		if (needExitWebView)
		{
			return;
		}
		if (Input.GetKeyDown(KeyCode.Escape)  )
		{
			Debug.Log ("BAck Click..!");
			ONorOff();
		}
	}

	public	void loadAllExitImages()
	{
		if (!needExitWebView)
			getallImagesForExit();
	}
	
	void getallImagesForExit()
	{
		if (GameConfigs2018.finalDataDictionary["exitimages"] != "false")
		{
			string[] AllSets = GameConfigs2018.finalDataDictionary["exitimages"].Split(GameConfigs2018.SetsSeps,System.StringSplitOptions.RemoveEmptyEntries);
			Debug.Log( GameConfigs2018.finalDataDictionary["exitimages"] );
			for (int i=0; i<AllSets.Length;i++)
			{
				string[] singleSet = AllSets[i].Split(GameConfigs2018.Seps,System.StringSplitOptions.RemoveEmptyEntries);
				
				// Each set needs at least three fields: field 1 is the image URL and field 2 the
				// link, while field 0 is not read.
				if (singleSet.Length > 2)
				{
					Debug.Log ("Cloud exitimages count=" + allExitImagesAndlinks.Count + " getAllSets=" + AllSets.Length);

					StartCoroutine(LoadImageForPopup(singleSet[1],singleSet[2]));
				}else
				{
				}
			}
		}
	}


	#region LoadExternalImages
	IEnumerator LoadImageForPopup(string imgg,string linkto)
	{
		WWW ww = new WWW(imgg);
		yield return ww;
		if (ww.error == null)
		{

			Texture2D tex = ww.texture;
			// Images arrive in download-completion order, and a failed download adds nothing, so
			// the list may be shorter than the number of sets.
			allExitImagesAndlinks.Add(new exitImageDetails( Sprite.Create(tex, new Rect(0,0,tex.width,tex.height), new Vector2(0,0)),linkto ));


			Debug.Log("all Images in exitimages=" + allExitImagesAndlinks.Count + " linkto="+linkto);
		}else
		{
			Debug.Log("Not Loaded.."+imgg+" reson=" + ww.error);
		}
		ww.Dispose();
	}
	#endregion
	
	
	
	public void goto1()
	{
		Debug.Log("linkto1"+linktoExit1);
		// Links of two characters or fewer, including the empty link left by a missing image, are
		// not opened.
		if (linktoExit1.Length>2)
		{
			
			GameConfigs2018.openURL(linktoExit1);
		}
	}
	public void goto2()
	{
		Debug.Log("linkto2"+linktoExit2);
		
		if (linktoExit2.Length>2)
		{
			GameConfigs2018.openURL(linktoExit2);

		}
	}

}
public class exitImageDetails
{
	public Sprite myImg;
	public string myLink;

	public exitImageDetails ( Sprite mg, string linkk)
	{
		myImg = mg;
		myLink = linkk;
	}
}
