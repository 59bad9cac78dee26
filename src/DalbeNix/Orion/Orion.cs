/*
 * Finds fields and methods tagged with Command on a set of MonoBehaviours, records them per object
 * in minions and asks the scene's OrionGUI to build an element for each. Scan starts a new list
 * each time it runs, so results from earlier calls are dropped. GetMinion groups the entries so
 * that each MonoBehaviour gets at most one Minion, created on its first tagged member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using DalbeNix.Orion;

namespace DalbeNix.Orion
{
    public static class Orion 
    {
        public static List<Minion> minions = new List<Minion>();

        /// <summary>
        /// A bunch of data needed by Orion minions to create interface elements
        /// </summary>
        [Serializable]
        public class Minion
        {
            public MonoBehaviour mono;
            public List<FieldReference> fields;
            public List<MethodReference> methods;
        }

        /// <summary>
        /// Holds per-member settings: a label, plus step and range values for int and float
        /// controls.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
        public class Command : Attribute
        {
            public string description = "";
            public int stepInt = 1;
            public Vector2Int rangeInt = new Vector2Int(1, 256);
            
            public float stepFloat = 0.1f;
            public Vector2 rangeFloat = new Vector2(0.01f, 1f);
        }

        public class MethodReference
        {
            public MethodInfo info;
            public Command attribute;
        }

        public class FieldReference
        {
            public string field;
            public Command attribute;
        }

        /// <summary>
        /// Uses the first OrionGUI found in the scene; both helpers pass along only the member's
        /// name and the attribute.
        /// </summary>
        private static void Field(MonoBehaviour mono, string field, Command attribute)
        {
            GameObject.FindObjectOfType<OrionGUI>().Agent(mono, field, attribute);
        }

        private static void Method(MonoBehaviour mono, MethodInfo info, Command attribute)
        {
            GameObject.FindObjectOfType<OrionGUI>().Agent(mono, info.Name, attribute);
        }

        private static Minion GetMinion(MonoBehaviour mono)
        {
            if (minions == null)
                minions = new List<Minion>();

            Minion minion = null;
            try
            {
                // First throws InvalidOperationException when no entry matches; the empty catch
                // turns that into null, so a new Minion is created below.
                minion = minions.First(x => x.mono == mono);
            }
            catch (InvalidOperationException e)
            {
                    
            }

            if (minion == null)
            {
                minion = new Minion
                {
                    mono = mono, fields = new List<FieldReference>(), methods = new List<MethodReference>()
                };
                minions.Add(minion);
            }

            return minion;
        }

        public static void Scan(MonoBehaviour[] monos)
        {
            minions = new List<Minion>();

               foreach (var mono in monos)
                {
                    // Public and private instance fields are checked; static fields are skipped.
                    var fields = mono.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (var field in fields)
                    {
                        Command attribute = (Command)Attribute.GetCustomAttribute(field, typeof(Command));
                        if (attribute == null) continue;

                        // A Minion is fetched only for tagged members, so objects without any
                        // Command never appear in minions.
                        var minion = GetMinion(mono);

                        minion.fields.Add(new FieldReference
                        {
                            field = field.Name,
                            attribute = attribute
                        });
                        // Each tagged field is added to minions before the GUI is asked to build
                        // its element.
                        Field(mono, field.Name, attribute);
                    }

                    // With these flags GetMethods also returns inherited public instance methods,
                    // but only those carrying Command get past the check below.
                    var methods = mono.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (var method in methods)
                    {
                        Command attribute = (Command)Attribute.GetCustomAttribute(method, typeof(Command));
                        if (attribute == null) continue;
                        
                        var minion = GetMinion(mono);
                        
                        minion.methods.Add(new MethodReference
                        {
                            info = method,
                            attribute = attribute
                        });
                        Method(mono, method, attribute);
                    }
                }
        }
    }
}
