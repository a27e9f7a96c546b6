/*
 * Collects the game's constants in one static class: save and screenshot paths, text templates
 * filled by string.Format, timing and life values, the 1920x1080 reference resolution, resource
 * paths, service URLs and identifiers. Static initializers run in textual order, so fields built
 * from others must stay below them.
 */
using UnityEngine;

public class Define 
{
	public enum SHARE_TYPE
	{
		Twitter,
		Line,
		Instagram,
	}

	/// <summary>
	/// Resolved from Application.persistentDataPath when the class is first initialized, so the
	/// path stays fixed for the rest of the run.
	/// </summary>
	public static readonly string SAVE_FILE = Application.persistentDataPath + "/savedata.bin";

	public enum Layer
	{
		Touch		= 1024,
	}

	/// <summary>
	/// These four are writable statics. PATH_NAME_SCREENSHOT is built once, so changing
	/// NAME_SCREENSHOT later does not update it.
	/// </summary>
	public static string NAME_SCREENSHOT = "ss.png";
	public static string PATH_NAME_SCREENSHOT = Application.persistentDataPath + "/" + NAME_SCREENSHOT;
	public static string DIC_THUMBNAIL = Application.persistentDataPath + "/StageThumbnail";
	/// <summary>
	/// Filled with a level by string.Format, so level 3 gives DIC_THUMBNAIL + "/Level3".
	/// </summary>
	public static string PATH_STAGE_THUMBNAIL = DIC_THUMBNAIL + "/Level{0}";
	public static readonly string PACKAGE_NAME = "com.app.braintower";
	public static readonly string APP_ID = "YOUR_APP_ID";
	public static readonly string APP_NAME = "BRAIN TOWER";
	/// <summary>
	/// Analytics sends this as the tracked app version.
	/// </summary>
	public static readonly string VERSION = "1.1";

	public static readonly string LOCAL_NOTIFICATION_COMMENT = "ライフが全回復しました";
	public static readonly int LOCAL_NOTIFICATION_NO = 1;

	public static readonly string TEXT_MENU_CONFIRM_FLOOR_SELECT = "FLOOR{0}\nに挑戦しますか？";
	/// <summary>
	/// {1:00} pads the second value to two digits, so the values 2 and 5 give 2:05 in the message.
	/// </summary>
	public static readonly string TEXT_MENU_MOVIE_REST_TIME = "あと{0}:{1:00}で動画を視聴\nできるようになります";

	public static readonly string REVIEW_COMMENT0 = "ブレインタワーをプレイ頂きありがとうございます。このタワーはこれから徐々に難易度が上がって行きます。もしよろしければ、これからプレイするユーザーに向けてレビューで感想をお願いします。";
	public static readonly string REVIEW_COMMENT1 = "ここまできたあなたは中々の頭脳の持ち主。このタワーはこれからさらに困難を極めます。よろしければ、レビューで他のユーザーに向けてコツを書いてあげて下さい。";
	public static readonly string REVIEW_COMMENT2 = "全ステージクリアおめでとうございます。今後のステージ追加に向けて、よろしければレビューで応援をお願いします。";
	/// <summary>
	/// Holds three entries, the same count as REVIEW_COMMENT0 to REVIEW_COMMENT2.
	/// </summary>
	public static readonly int[] REVIEW_FLOOR = { 10, 20, -1 };

	/// <summary>
	/// Built from PACKAGE_NAME, and the share texts below build on STORE_URL and APP_NAME. Moving
	/// any of these below a field that uses it would leave a null there, which string concatenation
	/// turns into an empty part.
	/// </summary>
	public static readonly string STORE_URL = "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME;
	/// <summary>
	/// The {0} slots in these share texts are left for string.Format, and SHARE_INSTAGRAM_COMMENT
	/// has none. Literal braces added here would need doubling.
	/// </summary>
	public static readonly string SHARE_TWITTER_COMMENT = APP_NAME + "\n" + STORE_URL + "\n{0}" + "\n\n#BRAINTOWER\n#物理ゲーム";
	public static readonly string SHARE_LINE_COMMENT = APP_NAME + " " + STORE_URL + " {0}";
	public static readonly string SHARE_INSTAGRAM_COMMENT = APP_NAME + "\n" + STORE_URL;
	public static readonly string SHARE_CLEAR_COMMENT = "FLOOR{0} クリア!";
	public static readonly string SHARE_CHALLENGE_COMMENT = "FLOOR{0} 挑戦中!";

	/// <summary>
	/// Same layout as SHARE_TWITTER_COMMENT, but with FLOOR written in before the {0} slot.
	/// </summary>
	public static readonly string SUPPORT_SHARE = APP_NAME + "\n" + STORE_URL + "\nFLOOR{0}" + "\n\n#BRAINTOWER\n#物理ゲーム";
	/// <summary>
	/// Uses the same minute and padded-second format as TEXT_MENU_MOVIE_REST_TIME.
	/// </summary>
	public static readonly string SUPPORT_TEXT_REST_TIME = "あと{0}:{1:00}で使用できるようになります";

	public static readonly string TAG_FLOOR = "Floor";
	public static readonly string TAG_EXPLOSION = "Explosion";
	public static readonly string TAG_BOMB = "Bomb";
	public static readonly string TAG_TREASURE = "Treasure";
	public static readonly string TAG_DONT_EXPLOSION_OBJ = "DontExplosionObj";

	public static readonly int LIFE_REC_SEC = 300;
	public static readonly int LIFE = 6;
	public static readonly int LIFE_PURCHASE = 12;
	public static readonly int MOVIE_INTERVAL_SEC = 0;
	public static readonly int LOADING_SEC = 5;
	public static readonly float SEC_BGM_FADE = 0.5f;

	/// <summary>
	/// Reference resolution. Aspect takes its target ratio 1080/1920 = 0.5625 from these,
	/// AdHalfBanner compares Screen.height with BASE_SCREEN_H, and AdRectangle uses BASE_SCREEN_W
	/// in its wide-screen margin.
	/// </summary>
	public static readonly int BASE_SCREEN_W = 1920;
	public static readonly int BASE_SCREEN_H = 1080;
	
	/// <summary>
	/// 480x270 is a quarter of the reference size on each axis, keeping the same ratio.
	/// </summary>
	public static readonly int THUMBNAIL_W = 480;
	public static readonly int THUMBNAIL_H = 270;

	public static readonly float CLEAR_HEIGHT = 1.0f;

	public static readonly string NAME_STAGE_SCENE = "stage";
	/// <summary>
	/// {0} lands on the line after FLOOR.
	/// </summary>
	public static readonly string VIEWE_STAGE_NAME = "FLOOR\n{0}";

	public static readonly string PATH_SCENE_DATA = "Data/SceneData";
	public static readonly string PATH_SCENE_ORDER = "Data/StageOrder";
	public static readonly string PATH_MENU_STAGE_FLOOR = "Prefab/UI/menu_stage_floor";
	public static readonly string PATH_STAGE_SELECT = "Prefab/UI/stage_select_button";
	public static readonly string PATH_PREFAB_SOUNDMANAGER = "Prefab/Prog/SoundManager";
	public static readonly string PATH_GO_FIRST_MANUAL = "preset/Canvas/Panel/first_manual";
	public static readonly string PATH_GO_SOUNDMANAGER = "SoundManager";

	public static readonly string URL_MANUAL = "http://ads.example/ad/0163_braintower/manual/index.html";
	public static readonly string URL_SETTING = "http://ads.example/ad/0163_braintower/setting/setting.txt";
	public static readonly string URL_SETTING_VIDEO = "http://ads.example/ad/0163_braintower/setting/video.txt";

	public static readonly string PURCHASE_MAXIMUM_LIFE_ID = "com.app.braintower.productid_maxlife";
	public static readonly string PURCHASE_ITEM_ID = "maximum_life";

	/// <summary>
	/// Each banner class loads its URL once per web view, and AdRectangle's URL table lists the six
	/// rectangle URLs in AdType order.
	/// </summary>
	public static readonly string URL_AD_BANNER_MENU = "http://ads.example/ad/0163_braintower/length_main/ad1.php";
	public static readonly string URL_AD_BANNER_GAME = "http://ads.example/ad/0163_braintower/length_game/ad1.php";
	public static readonly string URL_AD_HALF_BANNER = "http://ads.example/ad/0163_braintower/length_half/ad1.php";
	public static readonly string URL_AD_HALF_BANNER_MENU = "http://ads.example/ad/0163_braintower/length_half_menu/ad1.php";
	public static readonly string URL_AD_RECTANGLE_LOADING = "http://ads.example/ad/0163_braintower/rectangle_loading/ad1.php";
	public static readonly string URL_AD_RECTANGLE_MOVIE = "http://ads.example/ad/0163_braintower/rectangle_movie/ad1.php";
	public static readonly string URL_AD_RECTANGLE_RETRY = "http://ads.example/ad/0163_braintower/rectangle_retry/ad1.php";
	public static readonly string URL_AD_RECTANGLE_BACK = "http://ads.example/ad/0163_braintower/rectangle_topback/ad1.php";
	public static readonly string URL_AD_RECTANGLE_CLEAR = "http://ads.example/ad/0163_braintower/rectangle_clear/ad1.php";
	public static readonly string URL_AD_RECTANGLE_SELECT = "http://ads.example/ad/0163_braintower/rectangle_select/ad1.php";

	public static readonly int PARTY_TRACK_ID = 0;
	public static readonly string PARTY_TRACK_KEY = "YOUR_PARTY_TRACK_KEY";
	public static readonly string CAR_KEY = "YOUR_CAR_KEY";
	public static readonly string CAR_ID = "YOUR_CAR_ID";
	public static readonly string APP_PROMO_KEY = "YOUR_APP_PROMO_KEY";
	public static readonly string INST_PID = "YOUR_INST_PID";
	public static readonly string INST_MID = "YOUR_INST_MID";
	public static readonly string INST_SID_CLEAR = "YOUR_INST_SID_CLEAR";
	public static readonly string INST_SID_FORE = "YOUR_INST_SID_FORE";
	public static readonly string INST_SID_EXIT = "YOUR_INST_SID_EXIT";
	public static readonly string UNITY_ADS_APP_ID = "YOUR_UNITY_ADS_APP_ID";
	public static readonly string ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";
	public static readonly string ADCOLONY_ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";
	public static readonly string MAIO_APP_ID = "dummy";
}
