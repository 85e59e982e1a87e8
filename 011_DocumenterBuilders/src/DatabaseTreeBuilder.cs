/*
 * Fills a tree node for one database document model with a folder per non-empty object collection,
 * each holding one leaf per object. Build sets the node's model and image, then calls
 * HasLinkOrLoadProperty for a fixed list of collection names, and that list sets the folder order.
 * UserTypes goes through BuildTypeBranch instead, which nests ArrayTypes, ObjectTypes and
 * TableTypes under one intermediate node. A collection the model lacks, or one with zero objects,
 * adds nothing.
 */
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.ViewModel;
using Devart.Shell;
using Devart.Shell.Integration;

namespace DocumenterBuilders
{
    internal class DatabaseTreeBuilder : IDatabaseTreeBuilder
    {
        /// <summary>
        /// Image identifier for the intermediate user-types node, resolved through
        /// ServiceManager.Images like the ImageId values read from the models.
        /// </summary>
        private const int CollectionRootImage = 828;

        public void Build(TreeNodeViewModel node, IDocModel root)
        {
            node.DocModel = root as DocModel;
            node.ImageIndex = ServiceManager.Images.GetImageIndex(root.ImageId);
            HasLinkOrLoadProperty(root, node, "Tables");
            HasLinkOrLoadProperty(root, node, "Views");
            HasLinkOrLoadProperty(root, node, "Packages");
            HasLinkOrLoadProperty(root, node, "Procedures");
            HasLinkOrLoadProperty(root, node, "Functions");
            HasLinkOrLoadProperty(root, node, "Triggers");
            // UserTypes sits between Triggers and Sequences and gets an extra level, so it does
            // not use the flat helper.
            if (root.HasMember("UserTypes"))
                BuildTypeBranch(node, root);
            HasLinkOrLoadProperty(root, node, "Sequences");
            HasLinkOrLoadProperty(root, node, "MaterializedViews");
            HasLinkOrLoadProperty(root, node, "MaterializedViewLogs");
            HasLinkOrLoadProperty(root, node, "Synonyms");
            HasLinkOrLoadProperty(root, node, "Clusters");
            HasLinkOrLoadProperty(root, node, "DatabaseLinks");
            HasLinkOrLoadProperty(root, node, "XmlSchemes");
        }

        private void BuildTypeBranch(TreeNodeViewModel node, IDocModel root)
        {
            var userTypes = root.GetMemberValue<DocModelCollection>("UserTypes");
            var uTypes = new TreeNodeViewModel(userTypes.DisplayName, true);
            uTypes.ImageIndex = ServiceManager.Images.GetImageIndex(CollectionRootImage);
            uTypes.DocModel = userTypes;

            HasLinkOrLoadProperty(userTypes, uTypes, "ArrayTypes");
            HasLinkOrLoadProperty(userTypes, uTypes, "ObjectTypes");
            HasLinkOrLoadProperty(userTypes, uTypes, "TableTypes");
            // The intermediate node is attached only if at least one sub-collection added a
            // folder, so a database without user types shows no empty folder.
            if (uTypes.HasNodes)
                node.Nodes.Add(uTypes);
        }

        /// <summary>
        /// Adds a folder for the named collection of root under node, with one leaf per object;
        /// returns without changes when root has no such member or the collection's ObjectsCount is
        /// zero.
        /// </summary>
        private void HasLinkOrLoadProperty(IDocModel root, TreeNodeViewModel node, string name)
        {
            DocModelCollection collection;
            if (root.HasMember(name))
                collection = root.GetMemberValue<DocModelCollection>(name);
            else
                return;

            if (collection.ObjectsCount == 0)
                return;

            var linkModel = collection.Objects;
            var linkNode = new TreeNodeViewModel(collection.DisplayName, collection.ObjectsCount > 0);
            linkNode.ImageIndex = ServiceManager.Images.GetImageIndex(collection.ImageId);
            linkNode.DocModel = collection;

            foreach (var item in linkModel)
            {
                // Leaves get false as the second constructor argument, while folders get true.
                var tableNode = new TreeNodeViewModel(item.DisplayName, false);
                tableNode.ImageIndex = ServiceManager.Images.GetImageIndex(item.ImageId);
                tableNode.DocModel = item as DocModel;

                linkNode.Nodes.Add(tableNode);
            }

            node.Nodes.Add(linkNode);
        }
    }
}
