/*
 * Exposes a projector's settings as properties: its angle, clip distances, color, projection mode,
 * linked light and material. Each getter and setter forwards to a matching static partial
 * Internal_ method with this as selfReference. The class holds no fields, so every read returns
 * whatever the internal call gives at that moment. No property here validates or clamps a value
 * before passing it on.
 */
using System.Runtime.CompilerServices;


namespace UnityEngine
{
    public partial class Projector : Behaviour {
        private static partial float Internal_GetSpotAngle(Projector selfReference);
        private static partial void Internal_SetSpotAngle(Projector selfReference, float value);
        private static partial float Internal_GetNear(Projector selfReference);
        private static partial void Internal_SetNear(Projector selfReference, float value);
        private static partial float Internal_GetFar(Projector selfReference);
        private static partial void Internal_SetFar(Projector selfReference, float value);
        private static partial Color Internal_GetColor(Projector selfReference);
        private static partial void Internal_SetColor(Projector selfReference, Color value);
        private static partial bool Internal_GetOrtho(Projector selfReference);
        private static partial void Internal_SetOrtho(Projector selfReference, bool value);
        private static partial Light Internal_GetLight(Projector selfReference);
        private static partial void Internal_SetLight(Projector selfReference, Light value);
        private static partial Material Internal_GetMaterial(Projector selfReference);
        private static partial void Internal_SetMaterial(Projector selfReference, Material value);
        
        
        // Projection angle when fov mode is active
        public float spotAngle
        {
            // The angle is read and written without conversion, so it keeps whatever unit the
            // internal methods use.
            get
            {
                return Internal_GetSpotAngle(this);
            }

            set
            {
                Internal_SetSpotAngle(this, value);
            }
        }

        // *undocumented*
        public float near
        {
            // near and far are set independently. Nothing in this class keeps near below far, so
            // when changing both, the caller picks the order and the values.
            get
            {
                return Internal_GetNear(this);
            }

            set
            {
                Internal_SetNear(this, value);
            }
        }

        // *undocumented*
        public float far
        {
            get
            {
                return Internal_GetFar(this);
            }

            set
            {
                Internal_SetFar(this, value);
            }
        }
        
        // Color of the projection.
        public Color color
        {
            get
            {
                return Internal_GetColor(this);
            }

            set
            {
                Internal_SetColor(this, value);
            }
        }
        // Toggles between perspective and orthographic projection rendering modes
        public bool ortho
        {
            // Like the other properties, reading this flag makes a fresh internal call each time
            // rather than returning a stored value.
            get
            {
                return Internal_GetOrtho(this);
            }

            set
            {
                Internal_SetOrtho(this, value);
            }
        }
        
        // Lets you use the spotlight linked with the projector to set the projection parameters
        public Light castlight
        {
            // castlight and material are object references passed through as given. Assigning null
            // is forwarded unchanged.
            get
            {
                return Internal_GetLight(this);
            }

            set
            {
                Internal_SetLight(this, value);
            }
        }
        
        // Which material will the projector use to render the decal
        public Material material
        {
            // The material getter and setter follow the same forwarding pattern as castlight,
            // differing only in the value type.
            get
            {
                return Internal_GetMaterial(this);
            }

            set
            {
                Internal_SetMaterial(this, value);
            }
        }
    }
}
