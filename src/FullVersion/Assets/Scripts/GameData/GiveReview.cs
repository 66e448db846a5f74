/*
 * Offers a review prompt once per chapter. Unless a review has already been given, Start reads
 * iChapterIndex from the top WindowManager window and, for any chapter but 1, shows a yes/no
 * dialog the first time. Yes records the review, adds sunlight and opens googleUrl; No hides the
 * dialog.
 */
using UnityEngine;

public class GiveReview : MonoBehaviour
{
	public GameObject dialogPrefab;
	
	public string msgKey;
	
	private Dialog_YesNo dialog;
	
	public int sunlight;
	public string appStoreUrl;
	public string tstoreUrl;
	public string googleUrl;
	
	private void Start()
	{
		if(!PreferencesManager.GetReview())
		{
			WindowData curWindow = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>().Peek();
			int chapter = (int)curWindow.GetValue("iChapterIndex");

			if(chapter != 1)
			{
				CheckReview(chapter);
			}
		}
	}
	
	private void CheckReview(int chapter)
	{
		if(!PreferencesManager.GetReviewConfirm(chapter+""))
		{
			// The flag is saved before the dialog is shown, so this chapter's prompt does not
			// return even if it is dismissed.
			PreferencesManager.SetReviewConfirm(chapter+"", true);
			
			dialog = ((GameObject)Instantiate(dialogPrefab)).GetComponent<Dialog_YesNo>();
			dialog.localText = msgKey;
			dialog.receiver = gameObject;
			dialog.yesFunctionName = "OnYes";
			dialog.noFunctionName = "OnNo";
			
			dialog.gameObject.SetActiveRecursively(true);		
		}		
	}
	
	public void OnYes()
	{
		PreferencesManager.SetReview( true);
		PreferencesManager.SetSunlight( PreferencesManager.GetSunlight() + sunlight);
		
		Application.OpenURL(googleUrl);
	}
	
	public void OnNo()
	{
		dialog.gameObject.SetActiveRecursively(false);
	}
}
