/*
 * The other half of the joint wrappers: filled from a joint of the scene (ids, type, name), and
 * the properties that the scene keeps for the joint beside value, offset, order and range (name,
 * centre point, orientation, label, limits, subtree path), read and written by the scene id.
 */
using System;

namespace GLVisualizerNET {

public partial class AXIS_JOINT_NET {

  /// <summary>Takes over the ids, type and name of the joint node.</summary>
  internal void Init(SceneNode joint) {
    m_joint_Scene_id = joint.ID;
    SceneNode prev = Scene.ParentLink(joint), next = Scene.ChildLink(joint);
    m_prev_LinkID = prev == null ? -1 : prev.ID;
    m_next_LinkID = next == null ? -1 : next.ID;
    m_axis_TrafoID = joint.ID;
    m_joint_type = joint.JointType;
    m_joint_name = joint.Name;
  }

  /// <summary>A wrapper of the joint's kind for a joint node.</summary>
  internal static AXIS_JOINT_NET Create(SceneNode joint) {
    AXIS_JOINT_NET j;
    switch (joint.JointType) {
      case AXIS_JOINT_TYPE_NET.Translational: j = new AXIS_TRANSLATIONAL_NET(); break;
      case AXIS_JOINT_TYPE_NET.Rotational: j = new AXIS_ROTATIONAL_NET(); break;
      case AXIS_JOINT_TYPE_NET.Subtree: j = new AXIS_SUBTREE_NET(); break;
      case AXIS_JOINT_TYPE_NET.RelativFixed: j = new AXIS_RELATIV_FIXED_NET(); break;
      default: j = new AXIS_JOINT_NET(); break;
    }
    j.Init(joint);
    return j;
  }

  /// <summary>The joint node in the scene, or null once it is gone.</summary>
  internal SceneNode Node() {
    SceneNode n = Scene.Current.Get(m_joint_Scene_id);
    return n != null && n.IsJoint ? n : null;
  }

  private void set_joint_name(String value) {
    m_joint_name = value;
    SceneNode n = Node();
    if (n != null) n.Name = value;
  }
  private Double[] get_joint_center_point() {
    SceneNode n = Node();
    return n == null ? null : (Double[])n.Center.Clone();
  }
  private void set_joint_center_point(Double[] value) {
    SceneNode n = Node();
    if (n != null) n.Center = (Double[])value.Clone();
  }
  private Double[] get_joint_orientation() {
    SceneNode n = Node();
    return n == null ? null : (Double[])n.Orientation.Clone();
  }
  private void set_joint_orientation(Double[] value) {
    SceneNode n = Node();
    if (n != null) n.Orientation = (Double[])value.Clone();
  }
  protected String get_joint_label() {
    SceneNode n = Node();
    return n == null ? "" : n.Label;
  }
  protected void set_joint_label(String value) {
    SceneNode n = Node();
    if (n != null) n.Label = value;
  }
  protected Double[] get_joint_limits() {
    SceneNode n = Node();
    return n == null ? null : (Double[])n.Limits.Clone();
  }
  protected Double[] get_joint_rotation_center_point() {
    return get_joint_center_point();
  }
  protected void set_joint_rotation_center_point(Double[] value) {
    set_joint_center_point(value);
  }
  protected String get_subtree_path() {
    SceneNode n = Node();
    return n == null ? "" : n.SubtreePath;
  }
  protected void set_subtree_path(String value) {
    SceneNode n = Node();
    if (n != null) n.SubtreePath = value;
  }
};
}
