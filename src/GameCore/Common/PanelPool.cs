/*
 * Creates each UI component type lazily on its own new GameObject and caches it by type, so later
 * Get calls for that type return the cached instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore.UI;

namespace GameCore.Common
{
    public class PanelPool
    {
        private Dictionary<Type, Component> panels = new Dictionary<Type, Component>();

        public T Get<T>() where T : Component
        {
            return (T)Get(typeof(T));
        }

        public Component Get(Type type)
        {
            if (!panels.TryGetValue(type, out Component panel))
            {
                var go = new GameObject(type.Name);
                // Types that implement UIRootNode start inactive so that StateMachine can switch
                // them on; every other panel starts active.
                go.SetActive(!typeof(UIRootNode).IsAssignableFrom(type));
                panels[type] = panel = go.AddComponent(type);
            }
            return panel;
        }

        public bool Contains(Type type)
        {
            return panels.ContainsKey(type);
        }
    }
}
