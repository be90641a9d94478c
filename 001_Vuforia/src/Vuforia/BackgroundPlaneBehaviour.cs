/*
 * Empty subclass; all background plane logic is inherited from the abstract behaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {

    }
}
