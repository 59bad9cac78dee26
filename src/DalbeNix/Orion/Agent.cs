/*
 * Binds one UI row to a single instance field on a target MonoBehaviour, naming the field by
 * string and reading and writing it through reflection. Write sets the field only when Valid
 * passes, and Edit writes and then fires onEdit. Watch saves the row's RectTransform layout, turns
 * on the size animation and labels the row with the field's declaring type and name. The next
 * click restores that layout, calls UnWatch and reloads the row. Update calls Tick every frame,
 * and subclasses replace Tick to refresh their own controls.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using DalbeNix.Orion;
using TMPro;

namespace DalbeNix.Orion
{
    public partial class Agent: MonoBehaviour
    {
        [Header("SELF REFERENCES")]
        public RectTransform self;
        public SizeAnimation sizeAnim;
        public Button watchButton;
        public Image watchButtonBack;
        public Image watchButtonIcon;

        public TMP_Text noon;
        
        [Header("OTHER REFERENCES")]
        public Minion manager;

        public MonoBehaviour target;
        public bool linked;
        public string field;
        public object value;
        public Action onEdit;

        /// <summary>
        /// Layout snapshot taken by Watch and put back by the watch button's click handler, so the
        /// row returns to its rect from before the watch.
        /// </summary>
        private Vector2 pOffsetMin;
        private Vector2 pOffsetMax;
        private Vector2 pAnchorMin;
        private Vector2 pAnchorMax;
        private Vector2 pPivot;
        private Vector2 pSize;

        public virtual void Load()
        {
        }

        public virtual void Watch()
        {
            var field = Field();
            watchButtonBack.color = Color.blue;
            
            // Clearing first leaves a single handler on the button: the Watch handler that UnWatch
            // registered is swapped here for the restore handler.
            watchButton.onClick.RemoveAllListeners();
            watchButton.onClick.AddListener(() =>
            {
                self.offsetMin = this.pOffsetMin;
                self.offsetMax = this.pOffsetMax;
                self.anchorMin = this.pAnchorMin;
                self.anchorMax = this.pAnchorMax;
                self.pivot = this.pPivot;
                self.sizeDelta = this.pSize;
                LayoutRebuilder.ForceRebuildLayoutImmediate(self);
                
                UnWatch();
                Load();
            });
            
            // Saved after the listener is added but before any click can run it, so the restore
            // handler reads this snapshot.
            pOffsetMin = self.offsetMin;
            pOffsetMax = self.offsetMax;
            pAnchorMin = self.anchorMin;
            pAnchorMax = self.anchorMax;
            pPivot = self.pivot;
            pSize = self.sizeDelta;

            sizeAnim.enabled = true;

            noon.text = $"{field.DeclaringType}.{field.Name}";
        }

        public virtual void UnWatch()
        {
            watchButtonBack.color = Color.white;
            sizeAnim.enabled = false;

            watchButton.onClick.RemoveAllListeners();
            watchButton.onClick.AddListener(Watch);
        }

        public virtual void Write(object v)
        {
            // Valid only checks that manager, target and the field name are set.
            if (!Valid()) return;
            Field().SetValue(target, v);
        }

        public virtual void Edit(object v) { Write(v); onEdit?.Invoke(); }
        
        /// <summary>
        /// Searches public and private instance fields on the target's runtime type; static fields
        /// are not matched.
        /// </summary>
        public FieldInfo Field() => this.target.GetType().GetField(this.field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        
        public bool Valid()
        {
            var valid = manager != null;
            valid &= target != null;
            valid &= field != null;
            return valid;
        }
        
        public virtual object Value() => Field().GetValue(target);

        public void Update()
        {
            Tick();
        }

        public virtual void Tick()
        {
            this.watchButton.gameObject.SetActive(linked);
            // Eases the icon's z rotation toward 90 degrees while linked and toward 0 otherwise.
            // It uses unscaled time, so the icon still turns when Time.timeScale is 0.
            this.watchButtonIcon.rectTransform.localEulerAngles = new Vector3(
                0,
                0,
                Mathf.LerpAngle(
                    watchButtonIcon.rectTransform.localEulerAngles.z,
                    linked ? 90 : 0,
                    sizeAnim.speed * Time.unscaledDeltaTime));
        }
    }
}
