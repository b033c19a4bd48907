// The Init scene as the editor lays it out: InitScene, and the SDK object with its tips panel, ad placeholders and channel buttons.
using UnityEngine;
using UnityEngine.UI;
using B = Player.Build;

namespace Player
{
    static class InitScene
    {
        public static void Build()
        {
            B.MainCamera();
            Sdk();
            B.Add<Project.Scene.InitScene>("InitScene");
            B.Add<UmengAndroidLifeCycleCallBack>("UmengAndroidLifeCycleCallBack");
        }

        /// <summary>The SDK root: MarReceive joins it on Start and keeps it (and its children) across scene loads.</summary>
        static void Sdk()
        {
            var canvas = B.Canvas("SDK");
            var sdk = B.Add<SDK>(canvas.gameObject);
            var tips = B.Obj("Tips", canvas.transform);
            B.Add<Image>(tips);
            B.Text("Text", tips.transform);
            sdk.tips = tips;
            sdk.isAd = true;
            sdk.banner_ = Placeholder("Banner", canvas.transform, "[banner ad]");
            sdk.native_ = Placeholder("Native", canvas.transform, "[native ad]");
            sdk.inter_ = Placeholder("Inter", canvas.transform, "[interstitial ad]");
            var more = B.Button("MoreGamesButton", canvas.transform);
            var game = B.Add<openGame>(more.gameObject);
            more.onClick.AddListener(game.Click_Game);
            var impression = B.Add<Impression>(more.gameObject);
            impression.sort = "MoreGames";
            impression.position = "SDK";
            B.Add<Contanct>(B.Button("ContactButton", canvas.transform).gameObject);
        }

        /// <summary>A debug-mode ad placeholder, hidden until the SDK shows it.</summary>
        static GameObject Placeholder(string name, Transform parent, string text)
        {
            var go = B.Text(name, parent, text).gameObject;
            go.SetActive(false);
            return go;
        }
    }
}
