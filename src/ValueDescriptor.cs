/*
 * Holds a fixed description of a named value: its declared type, its name, and whether it is
 * public and static. The constructor sets all four once, and they are read back through getter
 * methods.
 */
using System;
namespace App
{
    public class ValueDescriptor
    {
        private System.Type declaredType;
        public System.Type GetDeclaredType() { return declaredType; }

        private string name;
        public string GetName() { return name; }

        private bool isPublic;
        public bool IsPublic() { return isPublic; }

        private bool isStatic;
        public bool IsStatic() { return isStatic; }

        public ValueDescriptor(System.Type declaredType, string name, bool isPublic, bool isStatic) 
        {
            this.declaredType = declaredType;
            this.name = name;
            this.isPublic = isPublic;
            this.isStatic = isStatic;
        }
    }
}
