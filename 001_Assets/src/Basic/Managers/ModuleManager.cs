using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers.Helper;

namespace Basic.Managers
{
    // Holds the current module (one at a time, replaced by GotoModule) and the additional modules beside it.
    public class ModuleManager
    {
        private static ModuleManager _instance;
        public static ModuleManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ModuleManager();
                }
                return _instance;
            }
        }

        private BaseModule _currentModule;
        private readonly List<BaseModule> _additionalModules = new List<BaseModule>();

        public BaseModule currentModule
        {
            get { return _currentModule; }
        }

        // Disposes the current module and runs a new one of the given type; additional modules stay.
        public void GotoModule(Type type, object data = null, object param = null)
        {
            if (_currentModule != null)
            {
                _currentModule.End();
            }
            BaseModule module = (BaseModule)Activator.CreateInstance(type);
            _currentModule = module;
            module.Prepare(data);
            if (module.isLoading || module.prepareTime > 0f)
            {
                Engine.Instance.StartCoroutine(_WaitAndStart(module));
            }
            else
            {
                module.Begin();
            }
        }

        private IEnumerator _WaitAndStart(BaseModule module)
        {
            float end = Time.time + module.prepareTime;
            while (module.isLoading || Time.time < end)
            {
                yield return null;
            }
            module.Begin();
        }

        // Runs a module beside the current one; one of the same type already there is replaced.
        public void AddAdditionalModule(Type type, object data = null)
        {
            RemoveAdditionalModule(type);
            BaseModule module = (BaseModule)Activator.CreateInstance(type);
            _additionalModules.Add(module);
            module.Prepare(data);
            module.Begin();
        }

        public void RemoveAdditionalModule(Type type)
        {
            BaseModule module = _additionalModules.Find(it => it.GetType() == type);
            if (module != null)
            {
                _additionalModules.Remove(module);
                module.End();
            }
        }

        // Ends every module, the current one and those beside it, as when the game is left.
        public void Clear()
        {
            while (_additionalModules.Count > 0)
            {
                RemoveAdditionalModule(_additionalModules[_additionalModules.Count - 1].GetType());
            }
            if (_currentModule != null)
            {
                _currentModule.End();
                _currentModule = null;
            }
        }

        public bool ExistAdditionalModule(Type type)
        {
            return _additionalModules.Exists(it => it.GetType() == type);
        }

        public T FindAdditionalModule<T>() where T : BaseModule
        {
            return (T)_additionalModules.Find(it => it is T);
        }
    }
}
