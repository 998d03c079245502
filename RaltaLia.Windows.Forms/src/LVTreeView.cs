/*
 * Builds a tree view from LVTranslatableContent items and retranslates its node captions whenever
 * LVLanguage.Translate fires. RecursiveCreate copies each item's ID into the node's Tag, or its
 * literal text into the node's Text. OnTranslate later walks the nodes and replaces the text of
 * every node whose Tag is set. Node captions are separate from the items' own mText, which each
 * item updates through its own subscription.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    [System.Drawing.ToolboxBitmap(typeof(LVTreeView), "Resources.LVTreeView.bmp")]
    public class LVTreeView : System.Windows.Forms.TreeView, ITranslatable
    {
        public LVTreeView()
        {
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }
        /// <summary>
        /// Nodes are created in the paramNodes collection passed in, while OnTranslate walks this
        /// tree's own Nodes.
        /// </summary>
        public LVTreeView(LVTranslatableContent[] paramLVTranslatableContent, TreeNodeCollection paramNodes)
        {
            RecursiveCreate(paramLVTranslatableContent, paramNodes);
            LVLanguage.Translate += new EventHandler(OnTranslate);
        }

        /// <summary>
        /// Nodes are inserted at positions 0 to n-1 of paramNodes, so paramNodes[i] refers to the
        /// node just added, and nodes already in the collection are pushed after them. For example,
        /// two items where the second has one child give two nodes, the second holding one child
        /// node.
        /// </summary>
        public void RecursiveCreate(LVTranslatableContent[] paramArray, TreeNodeCollection paramNodes)
        {
            SetParents(paramArray);
            for (int i = 0; i < paramArray.Length; i++)
            {
                paramNodes.Insert(i, new TreeNode());
                if (paramArray[i].mId != null)
                    paramNodes[i].Tag = paramArray[i].mId;
                else
                {
                    paramNodes[i].Tag = null;
                    paramNodes[i].Text = paramArray[i].mText;
                }
                // Child arrays are followed only when non-null; an empty array adds no nodes.
                if (paramArray[i].mLVTranslatableContent != null)
                    RecursiveCreate(paramArray[i].mLVTranslatableContent, paramNodes[i].Nodes);
            }
        }
        
        public void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            ResourceManager aResourceManager = GetRessManager(this);
            ResourceManager aHeritedResourceManager = GetHeritedRessManager(this);

            // One manager is chosen for the whole tree: the nearest container's, else this tree's
            // inherited manager, else the event's global one.
            if (aResourceManager != null)
                RecursiveTranslate(Nodes, aResourceManager);
            else if(aHeritedResourceManager != null)
                RecursiveTranslate(Nodes, aHeritedResourceManager);
            else
            {
                RecursiveTranslate(Nodes, ((LVTranslateEventArgs)paramEvent).ResourceManager);
                System.Console.WriteLine("### Aucun parent implementant ITranslatableContainer n'a été trouvé pour l'objet : " + this.Name);
            }
        }

        protected override void Dispose(bool disposing)
        {
            LVLanguage.Translate -= new EventHandler(OnTranslate);
            base.Dispose(disposing);
        }

        protected ResourceManager GetRessManager(Control c)
        {
            if (c is ITranslatableContainer)
                return ((ITranslatableContainer)c).GetRessMgr();
            else if (c.Parent != null)
                return GetRessManager(c.Parent);
            return null;
        }
        protected ResourceManager GetHeritedRessManager(Control c)
        {
            if (c is ITranslatableHeritedContainer)
                return ((ITranslatableHeritedContainer)c).GetHeritedRessMgr();
            return null;
        }
        /// <summary>
        /// Points every item in the subtree at this tree, so each item's own OnTranslate searches
        /// from the same control as the tree does.
        /// </summary>
        protected void SetParents(LVTranslatableContent[] aContents)
        {
            for (int i = 0; i < aContents.Length; i++)
            {
                aContents[i].Parent = this;
                // Null and empty child arrays end the recursion.
                if (aContents[i].TranslatableContent != null && aContents[i].TranslatableContent.Length != 0)
                    SetParents(aContents[i].TranslatableContent);
            }
        }
        /// <summary>
        /// Nodes with a null Tag are literals and keep their text, but their children are still
        /// visited. When paramRM returns an empty string, the inherited manager is tried; it is
        /// fetched again at each level of the recursion.
        /// </summary>
        private void RecursiveTranslate(TreeNodeCollection paramNodes, ResourceManager paramRM) {
            ResourceManager aHeritedResourceManager = GetHeritedRessManager(this);
            for (int i = 0; i < paramNodes.Count; i++)
            {
                if(paramNodes[i].Tag != null)
                {
                    paramNodes[i].Text = paramRM.GetString(paramNodes[i].Tag.ToString());
                    if (paramNodes[i].Text == "" && aHeritedResourceManager != null)
                        paramNodes[i].Text = aHeritedResourceManager.GetString(paramNodes[i].Tag.ToString());
                }
                RecursiveTranslate(paramNodes[i].Nodes, paramRM);
            }        
        }
    }
}
