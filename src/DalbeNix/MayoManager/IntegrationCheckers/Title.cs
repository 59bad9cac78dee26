using DalbeNix.Core.DesignPatterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DalbeNix.MayoManager.IntegrationCheckers
{
    public class Title : Prototype<Title>
    {
        [SerializeField]
        private Text titleText;

        private List<Title> titles = new List<Title>();

        public void AddTitle(string _title)
        {
#if UNITY_EDITOR
            // So we don't have to debug on device  >_>
            Debug.Log("<color=#FFFF00>" + _title + "</color>");
#endif
            this.titleText.text = _title;
        }

        public void UncloneAll()
        {
            for (var index = 0; index < this.titles.Count; ++index)
            {
                UnityEngine.Object.Destroy(this.titles[index].gameObject);
            }

            this.titles.Clear();
        }

        protected override void OnClone()
        {
            this.prototype.titles.Add(this);
        }

        protected override void OnUnclone()
        {
        }
    }
}
