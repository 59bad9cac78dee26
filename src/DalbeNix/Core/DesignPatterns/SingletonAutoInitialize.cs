/*
 * Creates one persistent instance of each concrete class whose direct base is
 * SingletonAutoInitialize<T>, before the first scene loads. The non-generic base runs a startup
 * hook that scans the main script assembly, falling back to the firstpass one. It makes a
 * GameObject per matching type and marks it to survive scene loads. The generic class records
 * itself as Instance in Awake.
 */
using System.Linq;
using UnityEngine;
using DalbeNix.Core.Attributes;

namespace DalbeNix.Core.DesignPatterns
{
    [ScriptExecutionOrder(3)]
    public abstract class SingletonAutoInitialize<T> : SingletonAutoInitialize where T : SingletonAutoInitialize<T>
    {
        private static T _instance;
        protected static T instance => _instance;

        public static T Instance
        {
            get
            {
                return _instance == null ? null : _instance;
            }
        }
        
        protected virtual void Awake()
        {
            // Each Awake overwrites the static field, so a later component of the same type
            // replaces the first as Instance.
            _instance = (T)this;
        }
    }
    
    public class SingletonAutoInitialize : MonoBehaviour
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void OnBeforeSceneLoad()
        {
            var assembly = Load("Assembly-CSharp");
            if(assembly == null)
                assembly = Load("Assembly-CSharp-firstpass");
            if(assembly == null)
                return;
            
            // Only classes whose direct base is SingletonAutoInitialize<> match, so a class
            // deriving from another subclass is skipped.
            var derivedTypes = assembly.GetTypes().Where(myType => 
                myType.IsClass && !myType.IsAbstract && myType.BaseType is {IsGenericType: true} && 
                myType.BaseType.GetGenericTypeDefinition() == typeof(SingletonAutoInitialize<>));

            foreach (var derivedType in derivedTypes)
            {
                // The GameObject constructor adds the component, and that component's Awake
                // assigns the static instance. It lasts for the whole run, across scene loads.
                DontDestroyOnLoad(new GameObject($"SingletonAutoInitialize({derivedType.Name})", derivedType));
            }
        }

        /// <summary>
        /// The script assembly of that name, or null when the project has none.
        /// </summary>
        private static System.Reflection.Assembly Load(string _name)
        {
            try
            {
                return System.Reflection.Assembly.Load(_name);
            }
            catch (System.IO.FileNotFoundException)
            {
                return null;
            }
        }
    }
}
