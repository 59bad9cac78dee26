/*
 * One marker in the level bar: Setup shows or hides the new-style icon, picks the boss or normal
 * sprite, and sets a colour and animator trigger for the completion state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class LevelDisplay : MonoBehaviour
    {
        [SerializeField] private Color uncompetedLevelColor;
        [SerializeField] private Color competedLevelColor;
        [SerializeField] private Color activeLevelColor;

        [SerializeField] private Sprite levelSprite;
        [SerializeField] private Sprite bossSprite;

        [SerializeField] private Image levelMark;
        [SerializeField] private Image newStyleIcon;
        [SerializeField] private Animator animator;
        
        public enum Completion { UNCOMPLETED, ACTIVE, COMPLETED}

        public void Setup(Completion _completion, bool unlockStyle, bool boss)
        {
            newStyleIcon.gameObject.SetActive(unlockStyle);
            // LevelBar always passes false for boss, so there the normal sprite is used.
            levelMark.sprite = boss ? bossSprite : levelSprite;

            // The Animator needs "Completed", "Active" and "Uncompleted" trigger parameters.
            switch (_completion)
            {
                case Completion.COMPLETED:
                {
                    levelMark.color = competedLevelColor;
                    animator.SetTrigger("Completed");
                    break;
                }
                case Completion.ACTIVE:
                {
                    levelMark.color = activeLevelColor;
                    animator.SetTrigger("Active");
                    break;
                }

                // Covers UNCOMPLETED, and any other value, with the uncompleted colour.
                default:
                {
                    levelMark.color = uncompetedLevelColor;
                    animator.SetTrigger("Uncompleted");
                    break;
                }
            }
        }
    }
}
