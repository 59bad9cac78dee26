/*
 * Turns a method into a button with one text input per parameter. Pressing the button converts
 * each input to its parameter type and invokes the method on the given MonoBehaviour.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Object = System.Object;

namespace DalbeNix.Orion
{
    public class MethodAgent : Agent {
        
        [Header("METHOD REFERENCES")]
        public Button executeButton;
        
        private List<Object> parametorObjects;
        private string description;
        
        public void Load(MethodInfo method, MonoBehaviour mono, Orion.Command attribute)
        {
            var parameters = method.GetParameters();
            executeButton.onClick.RemoveAllListeners();
            watchButton.gameObject.SetActive(false);

            description = attribute != null && !string.IsNullOrEmpty(attribute.description)
                ? attribute.description
                : method.Name;
            // The description becomes the button label only for methods that carry the attribute
            // and take no parameters.
            if (attribute != null && parameters.Length == 0) executeButton.GetComponentInChildren<TMP_Text>().text = description;
            
            var inputs = new List<InputFieldAgent>();
            foreach (var parameter in parameters)
            {
                // Each input is cloned from the fieldAgent prefab of the OrionGUI above this
                // object and keeps its ParameterInfo in link.
                var input = Instantiate(GetComponentInParent<OrionGUI>().fieldAgent, transform).GetComponent<InputFieldAgent>();
                input.link = parameter;
                inputs.Add(input);
            }
            // Listeners run in the order they were added, so the arguments are converted before
            // the next listener invokes the method; text that cannot be converted throws at this
            // step.
            executeButton.onClick.AddListener(() => parametorObjects = inputs.ConvertAll<Object>(i => Convert.ChangeType(i.input.text, ((ParameterInfo)i.link).ParameterType)));
            executeButton.onClick.AddListener(() => method.Invoke(mono, parametorObjects?.ToArray()));
        }

        public override void Tick()
        {
        }
    }
}
