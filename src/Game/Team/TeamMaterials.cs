/*
 * Unity behaviour holding the blue and red team materials as public fields.
 */
using UnityEngine;

namespace Game.Team
{
    public class TeamMaterials : MonoBehaviour
    {
        public Material BlueTeamMaterial;
        public Material RedTeamMaterial;
    }
}
