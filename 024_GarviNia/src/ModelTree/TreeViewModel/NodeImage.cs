/*
 * Builds pack URIs that locate tree-node icons as resources of a named assembly, joining a fixed
 * prefix, the assembly name, a component marker and a per-type path from a static table.
 */
using System;
using System.Collections.Generic;

using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.TreeViewModel
{
    static class NodeImage
    {
        /// <summary>
        /// Generates an absolute path for an icon of given kind
        /// </summary>
        /// <param name="assemblyName">The name of the assembly which contains the resource which is being accessed</param>
        /// <param name="type">Requested icon type</param>
        /// <returns></returns>
        public static string GetPath(string assemblyName, eNodeType type)
        {
            // None returns an empty string without building a URI; a type absent from ImagePaths
            // would throw KeyNotFoundException at the indexer.
            if (type != eNodeType.None)
            {
                Uri uri = new Uri(Root + assemblyName + Component + ImagePaths[type], UriKind.RelativeOrAbsolute);
                return uri.ToString();
            }
            return "";
        }
        /// <summary>
        /// Root and Component are the fixed parts of the pack URI around the assembly name.
        /// </summary>
        private static readonly string Root = "pack://application:,,,/";
        private static readonly string Component = ";Component/";
        private static readonly Dictionary<eNodeType, string> ImagePaths = new Dictionary<eNodeType, string>() {
            { eNodeType.None, ""}, { eNodeType.MachineRoot, "/Resources/anchor.png"}, { eNodeType.FixedJoint, "/Resources/FixedJoint.png"},
            { eNodeType.RelativeFixedJoint, "/Resources/FixedRelativeJoint.png"}, { eNodeType.TranslationalJoint, "/Resources/trans.png"},
            { eNodeType.RotationalJoint, "/Resources/RotJoint.png"}, { eNodeType.SubTreeJoint, "/Resources/Hierarchy.png"},
            { eNodeType.RigidBodyLink, "/Resources/Link.png"}, { eNodeType.RigidBodyLinkNoSTL, "/Resources/LinkEmpty.png" },
            { eNodeType.Stock, "/Resources/workpiece.png"}, { eNodeType.Tool, "/Resources/tool1.png"}, { eNodeType.STLGeometry, "/Resources/bricks.png"}, };
    }
}
