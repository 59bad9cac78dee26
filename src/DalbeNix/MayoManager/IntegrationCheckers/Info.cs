using DalbeNix.Core.DesignPatterns;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DalbeNix.MayoManager.IntegrationCheckers
{
    public class Info : Prototype<Info>
    {
        [SerializeField]
        private Text titleText;

        [SerializeField]
        private Text valueText;

        private static List<Info> infos = new List<Info>();

        public void AddInfo(String _title, String _value)
        {
            this.titleText.text = _title;
            this.valueText.text = _value;
#if UNITY_EDITOR
            // So we don't have to debug on device  >_>
            Debug.Log("<color=#FFFF00>"+_title+" : " + _value +"</color>");
#endif
        }

        public void UncloneAll()
        {
            for (var index = 0; index < Info.infos.Count; ++index)
            {
                UnityEngine.Object.Destroy(Info.infos[index].gameObject);
            }

            Info.infos.Clear();
        }

        protected override void OnClone()
        {
            Info.infos.Add(this);
        }

        protected override void OnUnclone()
        {
        }
    }
}
