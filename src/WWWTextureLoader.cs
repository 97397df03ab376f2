/*
 * Downloads a texture with Unity's WWW class inside a coroutine on its own GameObject and reports
 * the result through OnLoad, passing null when the request fails.
 */
using UnityEngine;
using System.Collections;

public class WWWTextureLoader : MonoBehaviour {
    string _url;
    /// <summary>
    /// Starting with an empty handler lets OnLoad be raised without a null check.
    /// </summary>
    public event System.Action<Texture2D> OnLoad = p => { };   // 空知らないのも嫌なので

    public static WWWTextureLoader Create() {
        return new GameObject("WWWTextureLoader").AddComponent<WWWTextureLoader>();
    }

    public void LoadTexture(string url) {
        _url = url;
        // The coroutine runs up to its first yield before this returns, so the request is created
        // with this URL even if LoadTexture is called again.
        StartCoroutine(LoadCoroutin());
    }

    IEnumerator LoadCoroutin() {
        WWW www = new WWW(_url);

        yield return www;

        // エラーが発生しているかどうかで分ける
        if (www.error == null)
        {
            OnLoad(www.texture);    // 読み込みが終わったら通知
        }
        else
        {
            OnLoad(null);           // 読み込み失敗の場合はnullを通知
        }
        www.Dispose();
    }
}
