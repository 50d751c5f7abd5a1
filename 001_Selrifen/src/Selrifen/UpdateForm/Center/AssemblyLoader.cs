/*
 * Loads the game's assemblies through a handler set by SetLoadAssemblyHandler, then starts the
 * game by adding two entry components, one from the logic assembly and one from the UI assembly,
 * to a "[MainEntry]" object. LoadAllDll passes each path in _dllfiles with its index to the
 * handler and keeps the results for indices 2, 3 and 4 as the core, logic and UI assemblies, so
 * the order of that list matters. The LogicAssembly and UIAssembly properties load on first use,
 * while EnterGame always loads before creating the entry object. When the entry object already
 * exists, a static ChangeToLogin method is called instead of adding the components again.
 */
#region

using System;
using System.Reflection;
using Selrifen.Update.Log;
using Selrifen.Update.Manager;
using UnityEngine;

#endregion

namespace Selrifen.UpdateForm.Center
{
    public class AssemblyLoader
    {
        /// <summary>
        /// Positions 2, 3 and 4 must stay the core, logic and UI modules, because LoadAllDll keeps
        /// those results by index.
        /// </summary>
        private static string[] _dllfiles = new string[]
                                                {
                                                    "References/SelrifenDeclare/SelrifenDeclare.bytes",
                                                    "References/SelrifenData/SelrifenData.bytes",
                                                    "References/SelrifenCore/SelrifenCore.bytes",
                                                    "References/SelrifenLogic/SelrifenLogic.bytes",
                                                    "References/SelrifenUIForm/SelrifenUIForm.bytes",
                                                };

        /// <summary>
        /// Receives an index and a path and returns an assembly; when it is unset, LoadAllDll falls
        /// back to the calling assembly.
        /// </summary>
        private static Func<int, string, Assembly> _callBack = null;
        private static Assembly _logicAssembly = null;
        private static Assembly _uiAssembly = null;
        private static Assembly _coreAssembly = null;

        private static Assembly LogicAssembly
        {
            get
            {
                if (_logicAssembly == null)
                {
                    LoadAllDll();
                }
                return _logicAssembly;
            }
        }

        private static Assembly UIAssembly
        {
            get
            {
                if (_uiAssembly == null)
                {
                    LoadAllDll();
                }
                return _uiAssembly;
            }
        }

        public static void SetLoadAssemblyHandler(Func<int, string, Assembly> callBack)
        {
            _callBack = callBack;
        }

        public static void CreateGameCenterGo()
        {
            Debug.LogError("CreateGameCenterGo++++++++++++++");
            // The language step runs only after the handler has supplied a core assembly. It scans
            // every loaded assembly for one whose full name contains "SelrifenBase", passes the
            // manager's language to a static SetPackageLang on its LanguageSystem type if that
            // type exists, and stops at the first match.
            if (_coreAssembly != null)
            {
                var types = AppDomain.CurrentDomain.GetAssemblies();
                for (int i = 0; i < types.Length; i++)
                {
                    if (types[i].FullName.IndexOf("SelrifenBase") >= 0)
                    {
                        Type ltype = types[i].GetType("Selrifen.Core.Base.LanguageSystem");
                        string lang = Singleton<UpdateManager>.Instance.GetLanguage();
                        if (ltype != null)
                        {
                            ltype.InvokeMember("SetPackageLang", BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Static, null, null, new object[] { lang });
                        }
                        break;
                    }
                }
            }
            // AddComponent on an active object runs that component's Awake at once, so the UI
            // center is set up before the logic center is added.
            if (GameObject.Find("[MainEntry]") == null)
            {
                var clientGo = new GameObject("[MainEntry]");
                Type gameCenterComp = LogicAssembly.GetType("Selrifen.Code.Center.GameCenterScript");
                Type uiGameCenterComp = UIAssembly.GetType("Selrifen.Code.Center.GameUICenterScript");
                clientGo.AddComponent(uiGameCenterComp);
                clientGo.AddComponent(gameCenterComp);
            }
            else
            {
                // 第二次初始化
                Type gameCenterComp = LogicAssembly.GetType("Selrifen.Code.Center.GameCenterScript");
                gameCenterComp.InvokeMember("ChangeToLogin",
                                            BindingFlags.Public |
                                            BindingFlags.InvokeMethod | BindingFlags.Static, null, null, null);
            }
        }

        /// <summary>
        /// Reloads through the handler on every call, unlike the lazy properties, which load only
        /// while their field is null.
        /// </summary>
        public static void EnterGame()
        {
            LoadAllDll();
            CreateGameCenterGo();
        }

        /// <summary>
        /// A non-null callback replaces the default creation entirely.
        /// </summary>
        public static void CreateGameCenterGo(Action callback)
        {
            if (null == callback)
            {
                CreateGameCenterGo();
            }
            else
            {
                callback();
            }
        }

        private static void LoadAllDll()
        {
            // Calls the handler once with index 6 and an empty path, then once for each listed
            // file in order; results for indices other than 2, 3 and 4 are discarded.
            if (_callBack != null)
            {
                _callBack(6, string.Empty);
                for (int i = 0; i < _dllfiles.Length; i++)
                {
                    if (i == 2)
                    {
                        _coreAssembly =
                            _callBack(i,
                                      _dllfiles[i]);
                    }
                    else if (i == 3)
                    {
                        _logicAssembly = _callBack(i, _dllfiles[i]);
                    }
                    else if (i == 4)
                    {
                        _uiAssembly = _callBack(i, _dllfiles[i]);
                    }
                    else
                    {
                        _callBack(i, _dllfiles[i]);
                    }
                }
            }
            else
            {
                // Without a handler, both roles use the assembly of the method that called
                // LoadAllDll, and _coreAssembly stays null, so the language step is skipped.
                _logicAssembly = Assembly.GetCallingAssembly();
                _uiAssembly = Assembly.GetCallingAssembly();
            }
        }
    }
}
