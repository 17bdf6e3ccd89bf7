// Small working replacement for the newx asset-bundle updater: reads url/version.txt (a line a
// bundle: name and size in bytes) and downloads each bundle whose copy under
// persistentDataPath/localFolder is missing or of another size, raising its events from frames.
// Its object belongs to the scene that asked for it, so a scene loaded again gets a fresh updater.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;

namespace newx
{
    public class UpdateInfo
    {
        public string bundleName;
        public long bundleSize, totalSize, totalSizeUpdated;
        public int numBundle, numBundleUpdated;
    }

    public class GameUpdater : MonoBehaviour
    {
        static GameUpdater updater;

        public event Action<UpdateInfo> OnOneUpdating, OnOneUpdated, OnOneFailed, OnAllUpdated;

        public static GameUpdater instance
        {
            get
            {
                if (!updater)
                {
                    updater = new GameObject("GameUpdater").AddComponent<GameUpdater>();
                }
                return updater;
            }
        }

        /// <summary>The password would open encrypted bundles; the bundles here are plain files.</summary>
        public void DoUpdate(string localFolder, string url, string password) => StartCoroutine(Run(localFolder, url));

        IEnumerator Run(string localFolder, string url)
        {
            var info = new UpdateInfo { bundleName = "version.txt" };
            var list = new WWW(url + "/version.txt");
            yield return list;
            if (list.error != null)
            {
                OnOneFailed?.Invoke(info);
                yield break;
            }
            var bundles = list.text.Split('\n').Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .Where(p => p.Length == 2).Select(p => (name: p[0], size: long.Parse(p[1]))).ToList();
            info.numBundle = bundles.Count;
            info.totalSize = bundles.Sum(b => b.size);
            string folder = Path.Combine(Application.persistentDataPath, localFolder);
            bool failed = false;
            foreach (var (name, size) in bundles)
            {
                info.bundleName = name;
                info.bundleSize = size;
                string path = Path.Combine(folder, name);
                if (!File.Exists(path) || new FileInfo(path).Length != size)
                {
                    var download = new WWW(url + "/" + name);
                    yield return download;
                    if (download.error != null)
                    {
                        failed = true;
                        OnOneFailed?.Invoke(info);
                        continue;
                    }
                    Directory.CreateDirectory(folder);
                    File.WriteAllBytes(path, download.bytes);
                }
                info.numBundleUpdated++;
                info.totalSizeUpdated += size;
                OnOneUpdating?.Invoke(info);
                OnOneUpdated?.Invoke(info);
            }
            if (!failed) OnAllUpdated?.Invoke(info);
        }
    }
}
