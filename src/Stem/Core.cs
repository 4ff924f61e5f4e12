/*
 * Keeps one persistent controller that owns scene switching, screen-size figures, debug text,
 * language and analytics handles. Scenes are loaded and unloaded additively by the lower-cased
 * name of their SceneStatus.ID, and each step waits for SceneManager's loaded or unloaded event.
 * SetScene fades in, unloads the current scene, loads the new one, logs the screen and runs the
 * callback. It then waits for recipe data on the Order scene, waits SCENE_INTERVAL, unloads assets
 * and fades out, ignoring new requests until all of that finishes. A scene opened directly can
 * call LoadCore, which loads the core scene and keeps that scene as current instead of loading the
 * initial one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using Spoke;
using Spoke.RemoteConfig;
using Spoke.Native;

namespace Stem
{
    /// <summary>
    /// システムCore
    /// シーンの切り替え、アセットのアンロードなど
    /// </summary>
	public class Core : MonoBehaviour
	{
        /// <summary>
        /// シングルトン
        /// </summary>
        static public Core instance;

        /// <summary>
        /// シーン切り替えようのフェイダー貼り付けるとこ
        /// </summary>
        [SerializeField]
        CoreFader fader;

        /// <summary>
        /// プログラム起動時のシーンステータス
        /// </summary>
        [SerializeField]
        SceneStatus.ID init;

        /// <summary>
        /// デバック用テキスト貼り付けるとこ
        /// </summary>
        [SerializeField]
        Text debugText;

        /// <summary>
        /// Exposed read-only through backGround.
        /// </summary>
        [SerializeField]
        Image backGroundImage;

        #region シーン関連
        /// <summary>
        /// 現在のシーン
        /// </summary>
        public SceneStatus.ID currentScene
        {
            // Set by LoadScene as soon as a load starts, and by LoadCore.
            get; private set;
        }
        /// <summary>
        /// １つ前のシーン
        /// </summary>
        public SceneStatus.ID prevScene
        {
            // Recorded by UnLoadScene just before the current scene is unloaded.
            get; private set;
        }
        #endregion

        #region Debug系
        /// <summary>
        /// デバグ実行されているか
        /// </summary>
        static public bool isDebug = false;
        /// <summary>
        /// インスタンスがまだ無いか
        /// </summary>
        static public bool isReady
        {
            // True while no Core has registered, false once one has.
            get
            {
                return instance == null;
            }
        }
        /// <summary>
        /// デバグ用のテキストに入れ込む
        /// </summary>
        public void DebugText(string key, string value)
        {
            // Appends nothing unless isDebug is set; each call adds a new line of the form key :
            // value.
            if (!isDebug)return;
            debugText.text += string.Format("\n{0} : {1}", key, value);
        }
        #endregion

        #region 言語設定
        /// <summary>
        /// 言語設定終わっているか
        /// </summary>
        static public bool isLoaded = false;
        /// <summary>
        /// 対応している言語リスト
        /// </summary>
        static List<string> registLangs = new List<string>(new string[] { "ja" });
        /// <summary>
        /// 保存仕てある言語表記
        /// </summary>
        static private string _language = null;
        /// <summary>
        /// 言語取得
        /// </summary>
        static public string language
        {
            get
            {
                // Computed once on first read and then cached; getLanguage returns the first
                // registered language, so the result is ja.
                if (_language == null)
                {
                    _language = getLanguage();
                }
                return _language;
            }
        }
        /// <summary>
        /// システムから言語取得
        /// </summary>
        static public string getLanguage()
        {
            // とりあえず日本語だけだそ
            return registLangs[0];
        }
        #endregion

        #region その他
        /// <summary>
        /// Fixed logical height, returned by height and BasisScreenHeight.
        /// </summary>
        static float constractHeight = 768;

        /// <summary>
        /// Screen width scaled by the same factor that maps screen height to 768; for example, a
        /// 2048 by 1536 screen gives raito 2 and width 1024.
        /// </summary>
        public static float width { get { return (float)Screen.width / raito; } }
        public static float height { get { return constractHeight; } }
        public Image backGround { get { return backGroundImage; } }
        public static float raito { get { return (float)Screen.height / height; } }

        public static float BasisScreenHeight{
            get{
                return constractHeight;
            }
        }
        #endregion

        #region Unity

        private void OnGUI()
        {
            Event e = Event.current;
            // Pressing Escape quits the application.
            if (e.type == EventType.KeyDown && e.keyCode == KeyCode.Escape)
            {
                Application.Quit();
            }
        }
        /// <summary>
        /// 起動時にInitシーン設定
        /// </summary>
        void Awake()
        {
            // シングルトンでインスタンス保存
            if (instance == null) instance = this;

            // システム起動設定
            if(!isLoaded)InitScene();
        }

        /// <summary>
        /// Clears the static handle only if it still refers to this Core.
        /// </summary>
        void OnDestroy()
        {
            if(instance == this)instance = null;

            fader = null;
        }

        void Start()
        {
            // Adds the ui scene on top of whatever scenes are already loaded.
            SceneManager.LoadScene("ui", LoadSceneMode.Additive);
            StartCoroutine("AnalyticsRoutine");
        }
        #endregion

        #region アナリティクス系        
        IEnumerator AnalyticsRoutine()
        {
            // Polls once per frame until Firebase reports ready; until the components are fetched,
            // Analytics and RemoteConfig return null.
            while (!FirebaseManager.isReady)
            {
                yield return null;
            }
            AnalyManager = gameObject.GetComponent<AnalyticsManager>();
            RemotManager = gameObject.GetComponent<RemoteConfigManager>();
        }

        public AnalyticsManager AnalyManager { get; protected set; }
        /// <summary>
        /// The static shortcuts dereference instance, so they throw if no Core exists.
        /// </summary>
        static public AnalyticsManager Analytics { get { return instance.AnalyManager; } }

        public RemoteConfigManager RemotManager { get; protected set; }
        static public RemoteConfigManager RemoteConfig { get { return instance.RemotManager; } }
        #endregion

        #region シーン設定
        static public IEnumerator LoadCore(SceneStatus.ID scene)
        {
            // Set before loading so the new Core's Awake sees isLoaded and skips InitScene,
            // leaving the calling scene in place.
            isLoaded = true;
            SceneManager.LoadScene("core", LoadSceneMode.Additive);

            // Waits until the loaded Core's Awake registers instance, then records the calling
            // scene as current so the next SetScene unloads it.
            while (instance == null)
            {
                yield return null;
            }
            instance.currentScene = scene;
        }

        /// <summary>
        /// 初期起動シーン設定
        /// </summary>
        void InitScene()
        {
            // The id set in the inspector becomes the first scene; InitSceneRoutine loads it and
            // then fades the cover out.
            currentScene = init;
            StartCoroutine(InitSceneRoutine());
        }
        IEnumerator InitSceneRoutine()
        {
            yield return LoadScene(currentScene);
            yield return fader.FadeOut();
        }

        /// <summary>
        /// シーンセット
        /// </summary>
        public void SetScene(SceneStatus.ID scene, bool fade = true, System.Action func = null)
        {
            // A request made while another change is running is dropped without notice, along with
            // its callback.
            if (sceneChange) return;

            StartCoroutine(SetSceneRoutine(scene, fade, func));
        }
        bool sceneChange = false;
        /// <summary>
        /// シーンの変更処理をおこなう
        /// </summary>
        IEnumerator SetSceneRoutine(SceneStatus.ID scene, bool fade, System.Action func)
        {
            // Stays true through every step below, so SetScene ignores calls until the routine
            // ends.
            sceneChange = true;
            if (fade)
            {
                yield return fader.FadeIn();
            }
            yield return UnLoadScene();
            yield return LoadScene(scene);

            Log.SaveScreen(scene);

            // The callback runs after the new scene has loaded and been logged, but before the
            // wait and the fade out.
            if (func != null) func();
            
            if (scene == SceneStatus.ID.Order)
            {
                // 受注シーンであれば受注データのロードが終わるまで待つ
                while(!RecipeData.isLoaded)yield return null;
            }

            // Waits SCENE_INTERVAL (0.5 seconds) after loading, then unloads assets if a
            // ResourcesLoader exists.
            yield return new WaitForSeconds(CoreStatus.SCENE_INTERVAL);
            if (ResourcesLoader.instance) ResourcesLoader.instance.UnLoadAssets();
            
            if (fade) yield return fader.FadeOut();
            sceneChange = false;
        }
        #endregion

        #region ロード、アンロード
        bool unload = false;
        /// <summary>
        /// シーンアンロード処理
        /// </summary>
        IEnumerator UnLoadScene()
        {
            // OnUnLoadScene clears the flag on the next sceneUnloaded event, whichever scene that
            // event reports, and removes itself so it handles only one event.
            unload = true;
            
            prevScene = currentScene;
            SceneManager.sceneUnloaded += OnUnLoadScene;
            // Scene names are the enum names in lower case, so SceneStatus.ID.Top unloads the
            // scene named top.
            SceneManager.UnloadSceneAsync(currentScene.ToString().ToLower());
            while (unload)
            {
                yield return null;
            }
        }
        void OnUnLoadScene(Scene scene)
        {
            unload = false;

            SceneManager.sceneUnloaded -= OnUnLoadScene;
        }

        bool load = false;
        /// <summary>
        /// シーンロード処理
        /// </summary>
        IEnumerator LoadScene(SceneStatus.ID scene)
        {
            // currentScene changes before the load completes; as with unloading, the flag clears
            // on the next sceneLoaded event.
            load = true;

            currentScene = scene;
            SceneManager.sceneLoaded += OnLoadedScene;
            SceneManager.LoadScene(currentScene.ToString().ToLower(), LoadSceneMode.Additive);
            while (load)
            {
                yield return null;
            }
        }
        void OnLoadedScene(Scene scene, LoadSceneMode mode)
        {
            load = false;
            SceneManager.sceneLoaded -= OnLoadedScene;
        }
        #endregion
    }
}
