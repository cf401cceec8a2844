/*
 * Holds texture settings that apply through the class rather than through any one texture: a
 * master limit, an anisotropic filtering level, and a call that takes a texture name. All of them
 * are static and forward to static partial Internal_ methods.
 */
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Texture : Object {
        /// <summary>
        /// These constants name the values 0, 1 and 2 for the aniso property, which is itself a
        /// plain int. Its setter passes any int on without checking it against these constants.
        /// </summary>
        public const int DisableAniso = 0;
        public const int EnableAniso = 1;
        public const int ForceEnableAniso = 2;
        
        private static partial int Internal_GetMasterTextureLimit();
        private static partial void Internal_SetMasterTextureLimit(int value);
        private static partial int Internal_GetAniso();
        private static partial void Internal_SetAniso(int value);
        private static partial void Internal_SetSpherical(string texname);

        /// <summary>
        /// Takes only a texture name, not a Texture object, and forwards it unchanged.
        /// </summary>
        public static void SetSpherical(string texname)
        {
            Internal_SetSpherical(texname);
        }
        // The global texture limit
        public static int masterTextureLimit
        {
            get
            {
                return Internal_GetMasterTextureLimit();
            }

            set
            {
                Internal_SetMasterTextureLimit(value);
            }
        }
        // How aggressively to change anisotropic filtering
        public static int aniso
        {
            get
            {
                return Internal_GetAniso();
            }

            set
            {
                Internal_SetAniso(value);
            }
        }
    }
}
