/*
 * Drives an instructions screen from a category id and a page id. Each call first hides the basic
 * panel and the pick-representation panel and shows the fade, then the chosen case turns the
 * needed objects back on and picks one inspector-set text and sprite. That text goes to both text
 * fields and the sprite to the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsHandler : MonoBehaviour {
	[TextArea(3,5)]
	public string _Shoot, _Rotate, _Missions, _Health, _NormalAI, _Drone, _WhiteEyeAI, _GreenPoint, _PinkPoint, _Civilians, _Truck, _Helicopter, _TrainJeep, _Boss, _ProtectPlayer;
	public Sprite spr_Shoot, spr_Rotate, spr_Missions, spr_Health, spr_NormalAI, spr_Drone, spr_WhiteEyeAI, spr_GreenPoint, spr_PinkPoint, spr_Civilians, spr_Truck, spr_Helicopter, spr_TrainJeep, spr_Boss, spr_ProtectedPlayer;
	public Text InsText, BasicInsTex;
	public Image InsImg;
	public GameObject obj_PickRepresentation;
	public GameObject obj_Fade, obj_BasicIns, obj_ShootHand, obj_RotateHand, obj_MissionHand, obj_PlayerDetails;

	/// <summary>
	/// insId picks the category and PageID the page within it; only insId 1 and 3 read PageID.
	/// </summary>
	public void OnSetInstructions(int insId, int PageID)
	{
		obj_BasicIns.SetActive(false);
		obj_PickRepresentation.SetActive(false);
		obj_Fade.SetActive(true);
		// If no case matches, both text fields are cleared and the sprite becomes null, with only
		// the fade left active.
		string text = string.Empty; Sprite spr = null;
		if(insId==1)
		{
			// The four basic-panel extras are hidden only in this branch, so other insId values
			// leave whichever one was last shown.
			obj_ShootHand.SetActive(false);obj_RotateHand.SetActive(false);
			obj_MissionHand.SetActive(false);obj_PlayerDetails.SetActive(false);
			if(PageID==1)
			{
				obj_ShootHand.SetActive(true);
				obj_BasicIns.SetActive(true);
				obj_Fade.SetActive(false);
				text = _Shoot;
				spr = spr_Shoot;
			}
			else if(PageID==2)
			{
				obj_RotateHand.SetActive(true);
				// Moves the rotate hand to local x -400 over one second and back, repeating.
				iTween.MoveTo(obj_RotateHand,iTween.Hash("x",-400,"islocal",true,"time",1.0f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
				obj_BasicIns.SetActive(true);
				obj_Fade.SetActive(false);
				text = _Rotate;
				spr = spr_Rotate;
			}
			else if(PageID==3)
			{
				obj_MissionHand.SetActive(true);
				obj_BasicIns.SetActive(true);
				obj_Fade.SetActive(false);
				text = _Missions;
				spr = spr_Missions;
			}
			else if(PageID==4)
			{
				obj_PlayerDetails.SetActive(true);
				obj_BasicIns.SetActive(true);
				obj_Fade.SetActive(false);
				text = _Health;
				spr = spr_Health;
			}
			else if(PageID==5)
			{
				// Page 5 uses the pick-representation panel and keeps the fade on, unlike pages 1
				// to 4.
				obj_PickRepresentation.SetActive(true);
				text = _NormalAI;spr = spr_NormalAI;
			}
		}
		else if(insId==2)
		{
			obj_PickRepresentation.SetActive(true);
			text = _Civilians;spr = spr_Civilians;
		}
		else if(insId==3)
		{
			obj_PickRepresentation.SetActive(true);
			// Pages other than 1 to 3 show the panel with empty text and no sprite.
			if(PageID==1)
			{
				text = _GreenPoint;spr = spr_GreenPoint;
			}
			else if(PageID==2)
			{
				text = _PinkPoint;spr = spr_PinkPoint;
			}
			else if(PageID==3)
			{
				text = _WhiteEyeAI;spr = spr_WhiteEyeAI;
			}
		}
		else if(insId==4)
		{
			obj_PickRepresentation.SetActive(true);
			text = _Drone;spr = spr_Drone;
		}
		else if(insId==5)
		{
			obj_PickRepresentation.SetActive(true);
			text = _Truck;spr = spr_Truck;
		}
		else if(insId==6)
		{
			obj_PickRepresentation.SetActive(true);
			text = _Boss;spr = spr_Boss;
		}
		else if(insId==7)
		{
			obj_PickRepresentation.SetActive(true);
			text = _ProtectPlayer;spr = spr_ProtectedPlayer;
		}
		else if(insId==8)
		{
			obj_PickRepresentation.SetActive(true);
			text = _TrainJeep;spr = spr_TrainJeep;
		}

		// The same text fills both fields, whichever panel is visible.
		InsText.text = string.Empty + text;
		BasicInsTex.text = string.Empty + text;
		InsImg.sprite = spr;
	}
}
