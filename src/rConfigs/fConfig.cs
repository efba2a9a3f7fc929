/*
 * Contracts for sorting a command string's format into one of three states, and for building tree
 * nodes from a given TreeNode.
 */
using System.Windows.Forms;
using DraneTro.rObjects;

namespace DraneTro.rConfigs
{
    interface IFormatString
    {
        FormatState OkFormat(string cmdStr);
    }

    interface ITreeView
    {
        void CreateTreeNodes(TreeNode tn);
    }

    enum FormatState
    {
        正常,
        未知,
        异常,
        /// <summary>
        /// Not yet sorted; OkFormat starts from it before it decides.
        /// </summary>
        初始化
    }
}
