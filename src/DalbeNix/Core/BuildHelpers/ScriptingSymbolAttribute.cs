/*
 * Attribute usable on any code element that exposes a read-only string Value.
 */
using System;

namespace DalbeNix.Core.BuildHelpers
{
    [AttributeUsage(AttributeTargets.All)]
    public class ScriptingSymbolAttribute : Attribute
    {
        private string value;
        public string Value
        {
            get
            {
                return this.value;
            }
        }
    }
}
