/*
 * A language menu button. A touch is ignored while the table is moving. Otherwise it releases the
 * current language sounds, sets the language named by its clean sprite, highlights itself and
 * hides the table after 0.3 s.
 */
using UnityEngine;

using DG.Tweening;

public class LangScr : InputBase
{

	public Sprite DarckSprite;

	public Sprite CleanSprite;




	public override bool OnTouchDown (Vector2 point)
	{
		if(!MenuController.Instance.MoovingTable)
		{
			// The language is chosen by the sprite asset's name.
			string langName = CleanSprite.name;

			LanguageAudio.Instance.ReleaseLanguageSounds();

			Languages.Instance.SetLanguageByName(langName);
			// Every button is darkened first, so only this one ends up highlighted.
			for(int i =0;i<MenuController.Instance.LangBtns.Count;i++)
			{
				MenuController.Instance.LangBtns[i].SetDarckSprite();
			}
			SetGoodSprite();
			DOVirtual.DelayedCall(0.3f,()=>{
				print(" Language set on "+langName);
				MenuController.Instance.HideLangTable();

			});
		}


		return true;
	}



	public void SetGoodSprite()
	{
		gameObject.GetComponent<SpriteRenderer>().sprite = CleanSprite;
	}
	public void SetDarckSprite()
	{
		gameObject.GetComponent<SpriteRenderer>().sprite = DarckSprite;
	}
}
