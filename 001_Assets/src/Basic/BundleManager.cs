using System;
using System.Collections.Generic;
using Basic.Managers;
using Helper.Config;

// Keeps the asset bundles in use. Assets are read from Resources, one folder per bundle id,
// so a bundle is ready as soon as it is asked for.
public class BundleManager
{
    private readonly Dictionary<string, IBundleLoader> _loaders = new Dictionary<string, IBundleLoader>();

    public void Loads(List<VersionBundle> bundles, Action onComplete, Action onError)
    {
        foreach (VersionBundle bundle in bundles)
        {
            if (!_loaders.ContainsKey(bundle.id))
            {
                _loaders[bundle.id] = new ResourcesBundle(bundle);
            }
        }
        if (onComplete != null) onComplete();
    }

    public void Unload(string id, bool unloadAllLoadedObjects)
    {
        _loaders.Remove(id);
    }

    public Dictionary<string, IBundleLoader> GetAllBundleLoader()
    {
        return _loaders;
    }

    private class ResourcesBundle : IBundleLoader
    {
        private readonly VersionBundle _bundle;

        public ResourcesBundle(VersionBundle bundle)
        {
            _bundle = bundle;
        }

        public bool isLoadEnd { get { return true; } }
        public bool isLoadComplete { get { return true; } }
        public VersionBundle versionBundle { get { return _bundle; } }

        public float GetProgress()
        {
            return 1f;
        }
    }
}
