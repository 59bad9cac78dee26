using System.Collections.Generic;
using UnityEngine;

namespace DalbeNix.Core.Extensions
{
    public static class ListX
    {
        // Any item of the list, picked at random
        public static T GetRandomItem<T>(this List<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }
    }
}
