/*
 * Assigns a random sprite to the attached SpriteRenderer, excluding index 2 while fewer levels
 * have scores than GlobalVar.TOT_UNLOCK_LEVEL; when index 2 is picked under a parent named
 * LoadingScreen, a description object stays visible until the loading screen deactivates.
 */
using UnityEngine;
using System.Linq;
using System;

namespace RandomImageAssignerTool {
    public class SpriteRendererExcludableAssigner : ExcludableAssigner<SpriteRenderer>{

        public GameObject horseshouesDescription;

        protected override void OnEnable()
        {
            // Rebuilt on every enable and before base.OnEnable runs, so a pick triggered on enable
            // honours the current exclusion.
            exclude.Clear();
            if (GlobalVar.TOT_UNLOCK_LEVEL > GameStateSaver.current.savedProperties.scoresByLevel.Count) {
                exclude.Add (2);
            }
            base.OnEnable();
        }

        /// <summary>
        /// Assign one of the sprite to the SpriteRenderer attached.
        /// </summary>
        protected override void AssignSprite()
        {
            int randomIndex = getRandomIndex();
            if (this.transform.parent.gameObject.name == "LoadingScreen" && randomIndex == 2) {
                this.horseshouesDescription.SetActive (true);
                // deactivateHorseshoues unsubscribes itself when it runs, so each showing of the
                // description is hidden once.
                LoadingScreenManager.Instance.OnDeactivation+= deactivateHorseshoues;
            }
            this.GetComponent<SpriteRenderer>().sprite = images[randomIndex];
        }

        private void deactivateHorseshoues() {
            LoadingScreenManager.Instance.OnDeactivation-= deactivateHorseshoues;
            this.horseshouesDescription.SetActive (false);
        }
    }
}
