/*
 * Adds a lazily cached static Instance to the Vuforia eyewear behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class DigitalEyewearBehaviour : DigitalEyewearAbstractBehaviour
    {
        private static DigitalEyewearBehaviour mDigitalEyewearBehaviour = null;
        public static DigitalEyewearBehaviour Instance
        {
            get
            {
                // While nothing is cached, each access searches the scene again; it returns null
                // if no instance exists.
                if (mDigitalEyewearBehaviour == null)
                {
                    mDigitalEyewearBehaviour = FindObjectOfType<DigitalEyewearBehaviour>();
                }

                return mDigitalEyewearBehaviour;
            }
        }
    }
}
