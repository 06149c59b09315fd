/*
 * Keeps a static registry of visible items and answers which of them can be seen from a point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TPC_Controller
{
    public class VisibleMeneger
    {
        static List<IVisibleItem> _allItems = new List<IVisibleItem>();

        public static void AddItem(IVisibleItem item)
        {
            _allItems.Add(item);
        }
        public static void RemoveItem(IVisibleItem item)
        {
            _allItems.Remove(item);
        }

        /// <summary>
        /// Items beyond distance are dropped. Items beyond coneStart must lie within coneAngle of
        /// direction and need a clear ray that stops GetRadius short of the item; closer items only
        /// need to be within twice coneAngle and are not raycast. Example with defaults: an item 1
        /// unit away and 100 degrees off is kept, since the limit is 120. An item 5 units away and
        /// 30 degrees off, with radius 0.5, is kept only if nothing lies in the first 4.5 units of
        /// the ray.
        /// </summary>
        public static IVisibleItem[] GetVisibleItems(Vector3 lookPoint, Vector3 direction, float distance = 15, float coneAngle = 60, float coneStart = 2)
        {
            var items = new List<IVisibleItem>();
            foreach(var item in _allItems)
            {
                var delta = item.GetPosition() - lookPoint;
                var dir = delta.normalized;
                var dist = delta.magnitude;
                if(dist > distance)
                {
                    continue;
                }
                if(dist > coneStart)
                {
                    if (Vector3.Angle(dir, direction) > coneAngle)
                    {
                        continue;
                    }
                    if (Physics.Raycast(lookPoint, dir, dist - item.GetRadius() ))
                    {
                        continue;
                    }                    
                }
                else
                {
                    if (Vector3.Angle(dir, direction) > 2*coneAngle)
                    {
                        continue;
                    }
                }
                items.Add(item);
            }
            return items.ToArray();
        }
    }
}
