/*
 * Holds a shape's start position, index and inline flag, and sorts ascending by Start through
 * CompareTo.
 */
using System;
namespace DocumentLogoReplacer
{
    public class ShapeOrderObject:IComparable<ShapeOrderObject>
    {
        public bool InlineSHape = false;
         public int Start = 0;
         public int ShapeNr = -1;
         public ShapeOrderObject() { }
         public int CompareTo(ShapeOrderObject obj)
         {
             return this.Start.CompareTo(obj.Start);
         }
    }
}
