/*
 * Startup scene controller. Awake starts a coroutine that, outside the editor or on mobile,
 * downloads an update list of file-name and hash pairs. It then downloads each listed file under
 * the persistent data path whose content hash differs or that is missing. After that it loads
 * language and game settings and switches to the title scene, updating the status text and slider
 * at each step. It also keeps a static reference to itself so other code can instantiate and
 * destroy a battle scene prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    [SerializeField] Slider loading条;
    [SerializeField] Text explain;
    public static Loading me;
    public GameObject BattleScene;
    public static GameObject PreLoadBattle;

    public void Awake()
    {
        InitConfig();
        me = this;
    }
    public static void AsLoadBattle()
    {
        // This uses me, so it needs this component awake. Each call replaces PreLoadBattle, and
        // ExitBattle destroys only the latest instance.
        PreLoadBattle = Instantiate(me.BattleScene);
    }
    public static void ExitBattle()
    {
        Destroy(PreLoadBattle);
    }

    void loading条ref(float currentValue, float maxValue = float.NaN)
    {
        loading条.value = currentValue;
        // NaN marks "keep the current maximum".
        if (!float.IsNaN(maxValue)) loading条.maxValue = maxValue;
    }
    void loading条微增(float 比例, float max = float.NaN)
    {
        if (float.IsNaN(max)) max = loading条.maxValue;
        // Each call closes a fraction of the remaining gap, so the bar approaches max without
        // reaching it. For example, value 0, max 10, ratio 0.3 gives 3, then 5.1.
        loading条.value = Mathf.Lerp(loading条.value, max, 比例);
    }

    public void InitConfig()
    {
        StartCoroutine(检查文件更新());
    }

    IEnumerator 检查文件更新()
    {
        // The update check is skipped only when running in the editor on a non-mobile platform.
        if (!Application.isEditor || Application.isMobilePlatform)
        {
            explain.text = LanguageTool.GetTextByKey("下载更新清单");
            using (WWW W = new WWW("http://updates.example/list.txt"))//从远程服务器下载更新清单文件(list.txt)
            {
                while (!W.isDone)
                {
                    loading条微增(0.3f); yield return 0;
                }
                StreamReader ms = new StreamReader(new MemoryStream(W.bytes));//将下载得到文件转换成 MemoryStream
                Dictionary<string, string> list = new Dictionary<string, string>();
                while (!ms.EndOfStream)//遍历 MemoryStream， 将其转换为（文件名，哈希值）的Dictionary
                {
                    string line = ms.ReadLine();
                    // Each line must be "name,hash". A line with no comma throws on pair[1], and a
                    // repeated name throws in Add.
                    string[] pair = line.Split(new char[] { ',' });
                    list.Add(pair[0], pair[1]);
                }
                // The slider max becomes the file count, so each finished file advances the bar by
                // one.
                loading条ref(0, list.Count); int donenum = 0;
                foreach (var item in list)//迭代该字典  根据字典的内容检查本地的文件是否需要下载
                {
                    donenum++;
                    // Yielding the nested coroutine makes this loop wait until that file is done.
                    yield return 下载更新文件(item.Key, item.Value, donenum);//检查并下载某个文件（异常处理）
                    loading条ref(donenum);
                }
            }
        }

        explain.text = LanguageTool.GetTextByKey("加载多国语");
        if (初始化多国语配置() == 结果.失败)//加载设置 加载多国语配置 加载
        {
            explain.text = LanguageTool.GetTextByKey("加载多国语配置失败");
            yield break;
        }
        yield return 0;
        explain.text = LanguageTool.GetTextByKey("加载游戏配置");
        GameDatas.初始化();
        if (GameDatas.读取配置() == 结果.失败)//加载游戏配置
        {
            yield return 0;
            explain.text = LanguageTool.GetTextByKey("加载配置失败");
            yield break;
        }
        explain.text = LanguageTool.GetTextByKey("Loading完成");
        SceneManager.LoadScene("Title");
    }

    IEnumerator 下载更新文件(string filename, string md5, float ed)
    {
        string filepath = Application.persistentDataPath + "/" + filename;
        // A name such as "../x" resolves outside the data folder and is skipped.
        if (!IsInsideFolder(Application.persistentDataPath, filepath))
        {
            Debug.LogWarning("更新清单中的文件名无效，跳过" + filename);
            yield break;
        }
        bool 需下载 = !File.Exists(filepath);
        if (!需下载)
        {
            using (FileStream fileStream = new FileStream(filepath, FileMode.Open))
            {
                string oldmd5 = ComputeContentMd5(fileStream, fileStream.Length);
                需下载 |= md5 != oldmd5;
            }
        }
        int 重下载次数 = 0;
        while (需下载)
        {
            explain.text = LanguageTool.GetTextByKey("下载") + filename;
            using (WWW fw = new WWW("http://updates.example/" + filename))
            {
                // While downloading, the bar creeps toward ed, the 1-based index of this file.
                while (!fw.isDone) { loading条微增(0.05f, ed); yield return 0; }
                string dirpath = Path.GetDirectoryName(filepath);
                Directory.CreateDirectory(dirpath);
                using (FileStream of = new FileStream(filepath, FileMode.Create))
                {
                    of.Write(fw.bytes, 0, fw.bytes.Length);
                }
            }
            using (FileStream fileStream = new FileStream(filepath, FileMode.Open))
            {
                if (md5 == ComputeContentMd5(fileStream, fileStream.Length))//MD5校验
                {
                    break;
                }
                else
                {
                    // The counter reaches 3 only after the fourth download fails its hash check,
                    // so a file is fetched at most four times.
                    if (重下载次数 >= 3)
                    {
                        explain.text = LanguageTool.GetTextByKey("配置文件更新出错，无法进入游戏(MD5验证失败)");
                        yield break;
                    }
                    重下载次数 += 1;
                    Debug.LogWarning("MD5验证不正确，重下载" + filename);
                }
            }
        }
    }


    static 结果 初始化多国语配置()
    {
        // -1 means no language has been saved for this account. Chinese system languages store 1
        // and others store 2, and the saved value is then cast to the language enum.
        if (PlayerPrefs.GetInt(ClientSetting.Account + "systemLanguage", -1) == -1)
        {
            if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
            {
                PlayerPrefs.SetInt(ClientSetting.Account + "systemLanguage", 1);
            }
            else
            {
                PlayerPrefs.SetInt(ClientSetting.Account + "systemLanguage", 2);
            }
        }
        ClientSetting.Language = (RalsaRa.LanguageEnum)PlayerPrefs.GetInt(ClientSetting.Account + "systemLanguage");
        var ML = GameDatas.读取多国语配置();
        if (ML == null)
            return 结果.失败;
        LanguageTool.LoadingLanguage(ML);
        return 结果.成功;
    }

    private static bool IsInsideFolder(string baseDir, string path)
    {
        // Adding the separator after trimming keeps a sibling folder such as "dataX" from matching
        // the prefix "data".
        string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    static char[] charset = "0123456789ABCDEF".ToCharArray();
    //计算文件MD5
    static string ComputeContentMd5(System.IO.Stream input, long partSize)
    {
        using (var md5 = MD5.Create())
        {
            // Up to partSize bytes from the current position are read into one buffer, and only
            // the bytes Read returns are hashed. The position is restored afterwards, and the
            // result is the Base64 text of the hash that the list's value is compared with.
            int bytesRead = (int)partSize;
            long originalPosition = input.Position;

            byte[] tmp = new byte[bytesRead];
            bytesRead = input.Read(tmp, 0, bytesRead);
            byte[] hash = md5.ComputeHash(tmp, 0, bytesRead);
            StringBuilder sb = new StringBuilder();
            foreach (byte c in hash)
            {
                sb.Append(charset[c >> 4]);
                sb.Append(charset[c & 0xF]);
            }
            input.Seek(originalPosition, SeekOrigin.Begin);
            return Convert.ToBase64String(hash);
        }
    }
}
