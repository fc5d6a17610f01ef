/*
 * Lists prompt kinds: game start, opening the tree, settings and exit.
 */
using UnityEngine;

namespace Game
{
    public enum PromptType
    {
        GameStart,
        OpenTree,
        Settings,
        Exit
    }
}
