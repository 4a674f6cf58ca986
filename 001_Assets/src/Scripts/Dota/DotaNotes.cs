/*
 * Holds the notification names that battle code sends and handles through the PureMVC facade; each
 * constant's value is the same text as its name. The constants only tie senders to handlers, and
 * changing a value breaks any handler that matches the old text. DotaProxy sends several of them:
 * the pickup update when coins or items change, the next-opponent notice when a wave advances, and
 * one of the battle-over names depending on battle type.
 */
using UnityEngine;

public class DotaNotes
{
	/// <summary>
	/// Entry and exit requests for the battle scene.
	/// </summary>
	public const string EXTERNAL_ENTER_DOTA = "EXTERNAL_ENTER_DOTA";
	public const string EXTERNAL_ENTER_DOTA_SUCCESS = "EXTERNAL_ENTER_DOTA_SUCCESS";
	public const string EXTERNAL_EXIT_DOTA = "EXTERNAL_EXIT_DOTA";

	public const string DOTA_OPERATION = "DOTA_OPERATION";
	public const string DOTA_REPLAY = "DOTA_REPLAY";
	public const string DOTA_EXIT = "DOTA_EXIT";
	public const string DOTA_SOMEONE_DIE = "DOTA_SOMEONE_DIE";

	public const string DOTA_INIT = "DOTA_INIT";
	public const string DOTA_GOON = "DOTA_GOON";
	public const string DOTA_GOON_TIP = "DOTA_GOON_TIP";
	public const string DOTA_UPDATE_PICKUP = "DOTA_UPDATE_PICKUP";
	public const string DOTA_CLEAR_UI = "DOTA_CLEAR_UI";

	public const string DOTA_SET_ENERGY_AND_BLOOD_DISABLE = "DOTA_SET_ENERGY_AND_BLOOD_DISABLE";
	public const string DOTA_PICK_ALL = "DOTA_PICK_ALL";
	public const string DOTA_NEXT = "DOTA_NEXT";
	public const string DOTA_NEXT_OPP = "DOTA_NEXT_OPP";

	/// <summary>
	/// DotaProxy picks exactly one of these endings two seconds after GameOver: the replay one when
	/// replaying, otherwise one chosen by battle type.
	/// </summary>
	public const string DOTA_REPLAY_OVER = "DOTA_REPLAY_OVER";
	public const string DOTA_SUPER_SKILL = "DOTA_SUPER_SKILL";
	public const string COPY_DOTA_OVER = "COPY_DOTA_OVER";
	public const string EXPEDITION_DOTA_OVER = "EXPEDITION_DOTA_OVER";
	public const string PVP_DOTA_OVER = "PVP_DOTA_OVER";
	public const string GUILD_DOTA_OVER = "GUILD_DOTA_OVER";
	public const string ACTIVITY_DOTA_OVER = "ACTIVITY_DOTA_OVER";

	public const string DOTA_HIDE_NO_NEED_COMPONENT = "DOTA_HIDE_NO_NEED_COMPONENT";
	public const string DOTA_SHOW_NO_NEED_COMPONENT = "DOTA_SHOW_NO_NEED_COMPONENT";
	public const string DOTA_HIDE_HERO_PHOTO = "DOTA_HIDE_HERO_PHOTO";
	public const string DOTA_SHOW_HERO_PHOTO = "DOTA_SHOW_HERO_PHOTO";

	public const string SHOW_DOTA_TOTURIAL = "SHOW_DOTA_TOTURIAL";
	public const string HIDE_DOTA_TOTURIAL = "HIDE_DOTA_TOTURIAL";
	public const string OVER_DOTA_TOTURIAL = "OVER_DOTA_TOTURIAL";

	/// <summary>
	/// Quick-time-event panel traffic; DotaProxy only sets the QTE id, damage and remaining uses
	/// that these panels act on.
	/// </summary>
	public const string SHOW_QTE_PANEL = "SHOW_QTE_PANEL";
	public const string HIDE_QTE_PANEL = "HIDE_QTE_PANEL";
	public const string SET_QTE_BUTTON_POSITION = "SET_QTE_BUTTON_POSITION";
	public const string QTE_BUTTION_CLICK_FINISH = "QTE_BUTTION_CLICK_FINISH";

	public const string FIGHT_FRAME_DATA = "FIGHT_FRAME_DATA";
	public const string FIGHT_DROP = "FIGHT_DROP";
	/// <summary>
	/// Sent instead of the guild-over notice when a guild battle ends while later round pairs still
	/// hold both sides' data.
	/// </summary>
	public const string FIGHT_QUICK_MATCH_REPLAY_OVER = "FIGHT_QUICK_MATCH_REPLAY_OVER";
}
