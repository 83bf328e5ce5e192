/*
 * Holds GUI skins and textures assigned as serialized fields, and exposes the first awakened
 * instance through the static Singleton field, so other scripts can reach these assets without a
 * direct reference. The class draws nothing and reads none of its own assets.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class GUIScript : MonoBehaviour
{
	/// <summary>
	/// Set once in Awake and never cleared here, so it can still point at an object that has since
	/// been destroyed.
	/// </summary>
	[NonSerialized]
	public static GUIScript Singleton;
	public UnityEngine.GUISkin MyGUISkin;
	public UnityEngine.GUISkin MyGUISkin2;
	public UnityEngine.GUISkin MyGUISkin3;
	public UnityEngine.GUISkin MyGUISkin4;
	public UnityEngine.GUISkin MyGUISkin5;
	public UnityEngine.GUISkin MyGUISkin6;
	public UnityEngine.Texture2D DarkGray;
	public UnityEngine.Texture2D QuestionButton;
	public UnityEngine.Texture2D TrophyButton;
	public UnityEngine.Texture2D SettingsButton;
	public UnityEngine.Texture2D WhiteSmallerThan;
	public UnityEngine.Texture2D WhiteUp;
	public UnityEngine.Texture2D WhiteDown;
	public UnityEngine.Texture2D WhiteBiggerThan;
	public UnityEngine.Texture2D YellowSmallerThan;
	public UnityEngine.Texture2D YellowBiggerThan;
	public UnityEngine.Texture2D YellowMoneyIcon;
	public UnityEngine.Texture2D BlackMoneyIcon;
	public UnityEngine.Texture2D WhiteMoneyIcon;
	public UnityEngine.Texture2D GrayOverlay;
	public UnityEngine.Texture2D BlackClose;
	public UnityEngine.Texture2D YellowClose;
	public UnityEngine.Texture2D GrayBox;
	public UnityEngine.Texture2D WhiteCheck;
	public UnityEngine.Texture2D YellowCheck;
	public UnityEngine.Texture2D WhiteCheck2;
	public UnityEngine.Texture2D YellowCheck2;
	public UnityEngine.Texture2D TopBarPlay;
	public UnityEngine.Texture2D EmptyCheckBox;
	public UnityEngine.Texture2D FilledCheckBox;
	public UnityEngine.Texture2D WhiteLine;
	public UnityEngine.Texture2D MapLocked;
	public UnityEngine.Texture2D MapBackground;
	public UnityEngine.Texture2D CompletedIcon;
	public UnityEngine.Texture2D GameLost;
	public UnityEngine.Texture2D PauseIcon;
	public UnityEngine.Texture2D HowToPage1;
	public UnityEngine.Texture2D HowToPage2;
	public UnityEngine.Texture2D TrickList;
	public UnityEngine.Texture2D GrindList;
	public UnityEngine.Texture2D CirclePageGrey;
	public UnityEngine.Texture2D CirclePageYellow;

	public virtual void Awake()
	{
		// Unity's overloaded equality treats a destroyed instance as null, so a later Awake can
		// replace a stale reference; any extra live instance is ignored.
		if (Singleton == (Object)null) Singleton = this;
	}

	public virtual void Main()
	{
	}

}
