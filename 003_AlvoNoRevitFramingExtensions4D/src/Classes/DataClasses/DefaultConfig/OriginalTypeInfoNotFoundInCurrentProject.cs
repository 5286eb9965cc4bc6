/*
 * Holds a copy of a type's name, family name, UID, width and depth, filled from a
 * CommonTypeInfoBase, a SerializedType or plain values. The IsEqaulTo overloads match a candidate
 * by name, family name and UID only, so width and depth never affect a match.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    public class OriginalTypeInfoNotFoundInCurrentProject
    {
        public string TypeName { get; set; }
        /// <summary>
        /// Get-only, so the family name is fixed once a constructor sets it, unlike the other
        /// properties.
        /// </summary>
        public string TypeFamilyName { get; }
        public string TypeUID { get; set; }

        public double Width { get; set; }
        public double Depth { get; set; }

        public OriginalTypeInfoNotFoundInCurrentProject(CommonTypeInfoBase commonTypeInfo)
        {
            TypeName = commonTypeInfo.TypeName;
            TypeFamilyName = commonTypeInfo.TypeFamilyName;
            TypeUID = commonTypeInfo.TypeUID;
            Width = commonTypeInfo.Width;
            Depth = commonTypeInfo.Depth;
        }

        public OriginalTypeInfoNotFoundInCurrentProject(SerializedType commonTypeInfo)
        {
            TypeName = commonTypeInfo.TypeName;
            TypeFamilyName = commonTypeInfo.TypeFamilyName;
            TypeUID = commonTypeInfo.TypeUID;
            Width = commonTypeInfo.Width;
            Depth = commonTypeInfo.Depth;
        }

        /// <summary>
        /// Takes the family name before the type name, the reverse of the property order.
        /// </summary>
        public OriginalTypeInfoNotFoundInCurrentProject(string typeFamilyName, string typeName, string typeUid, double width, double depth)
        {
            TypeFamilyName = typeFamilyName;
            TypeName = typeName;
            TypeUID = typeUid;
            Width = width;
            Depth = depth;
        }

        public bool IsEqaulTo(CommonTypeInfoBase commonTypeInfo)
        {
            // A null argument gives false; string == is case-sensitive and treats two null names
            // as equal, so a matching UID alone is not enough.
            return commonTypeInfo != null
                && commonTypeInfo.TypeName == this.TypeName
                && commonTypeInfo.TypeFamilyName == this.TypeFamilyName
                && commonTypeInfo.TypeUID == this.TypeUID;
        }

        public bool IsEqaulTo(SerializedType commonTypeInfo)
        {
            // Same rule as the overload above; is not null bypasses any overloaded == operator.
            return commonTypeInfo is not null
                && commonTypeInfo.TypeName == this.TypeName
                && commonTypeInfo.TypeFamilyName == this.TypeFamilyName
                && commonTypeInfo.TypeUID == this.TypeUID;
        }
    }
}
