/*
 * Wraps joints of the native scene as managed objects. Each joint keeps only its scene id, link
 * ids, type and name, and every value property resolves the scene id to a native joint pointer
 * through ExportInterface on each access. Translational and rotational joints read and set value,
 * offset, graph order and limits this way. When the id resolves to no joint, getters return 0.0 or
 * -1 and setters do nothing.
 */
using System;

namespace GLVisualizerNET {
  // -------------------------------------------------------------
  // Struct representing kinematcal joints in a scene
  // -------------------------------------------------------------
public partial class AXIS_JOINT_NET {

/// <summary>
/// Every native lookup in the subclasses passes this id to GJAXIS_JOINT_P_SPACE, so it alone
/// decides which scene joint a property reads or writes.
/// </summary>
protected int m_joint_Scene_id = -1;  // this id is created in the backbone, DO NOT CHANGE

// link to other data structurs
protected int m_prev_LinkID = -1;
protected int m_next_LinkID = -1;
protected int m_axis_TrafoID = -1;

protected AXIS_JOINT_TYPE_NET m_joint_type;
protected String m_joint_name;


/// <summary>
/// All ids start at -1 and the type at NotDefJoint, while m_joint_name stays null until it is set.
/// </summary>
public AXIS_JOINT_NET() {

  m_joint_Scene_id  = -1; 
  m_prev_LinkID    = -1;
  m_next_LinkID    = -1;
  m_axis_TrafoID   = -1;
  m_joint_type = AXIS_JOINT_TYPE_NET.NotDefJoint;
}

  public int JOINT_SCENE_ID {
    get {return m_joint_Scene_id;}
  }
  public AXIS_JOINT_TYPE_NET JOINT_TYPE {
    get { return m_joint_type; }
  }
    public int PREV_LINK_ID {
    get { return m_prev_LinkID; }
  }
  public int NEXT_LINK_ID {
    get { return m_next_LinkID; }
  }
  public int JOINT_TRAFO_NODE_ID {
    get { return m_axis_TrafoID; }
  }

  public String  JOINT_NAME {
    get { return m_joint_name; }
    set { set_joint_name(value); }
  }
  public Double[]  JOINT_CENTER_POINT {
    get { return get_joint_center_point(); }
    set { set_joint_center_point(value); }
  }
  public Double[] JOINT_ORIENTATION {
    get { return get_joint_orientation(); }
    set { set_joint_orientation(value); }
  }

};

public partial class AXIS_TRANSLATIONAL_NET : AXIS_JOINT_NET
{
  public AXIS_TRANSLATIONAL_NET() { }
/// <summary>
/// Nothing is cached here: each read or write of these properties makes a fresh native call.
/// </summary>
public Double JOINT_VALUE {
    get { return get_joint_value(); }
    set { set_joint_value(value); }
  }
public Double JOINT_OFFSET {
    get { return get_joint_offset(); }
    set { set_joint_offset(value); }
  }
public String  JOINT_LABEL  {
    get { return get_joint_label(); }
    set { set_joint_label(value); }
  }
public int JOINT_ORDER  {
    get { return get_joint_order(); }
    set { set_joint_order(value); }
  }
public Double[]  JOINT_LIMITS {
    get { return get_joint_limits(); }
    set { set_joint_limits(value); }
  }

private unsafe Double get_joint_value()
{
  // No native pointer is stored in the managed object; each call resolves the scene id again.
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  // 0.0 is returned both for a missing joint and for a joint whose value really is zero.
  if(p_joint == null) return 0.0;
  // The base joint pointer is cast to the translational type before calling the native getter.
  return ExportInterface.getJointValue((AXIS_TRANSLATIONAL*)p_joint);
}
private unsafe void set_joint_value(Double val) 
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return  ;
  // When the id does not resolve, the new value is dropped without any error.
  ExportInterface.changeJointVar((AXIS_TRANSLATIONAL*)p_joint, val);
}

private unsafe Double get_joint_offset()
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return 0.0;
  return ExportInterface.getOffset((AXIS_TRANSLATIONAL*)p_joint);
}
private unsafe void set_joint_offset(Double val)  
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return  ;
  ExportInterface.changeJointOffset((AXIS_TRANSLATIONAL*)p_joint, val);
}

  
private unsafe int get_joint_order()
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  // -1 is the result when no joint is found for the id.
  if(p_joint == null) return -1;
  return ExportInterface.getOrderInGraph((AXIS_TRANSLATIONAL*)p_joint);
}
private unsafe void set_joint_order(int val)  
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return  ;
  ExportInterface.changeOrder((AXIS_TRANSLATIONAL*)p_joint, val);
}
private unsafe void set_joint_limits(Double[] value) 
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return  ;
  // value must hold at least two elements, or indexing throws IndexOutOfRangeException; that
  // happens only after a joint was found, because an unresolved id returns first.
  ExportInterface.setRange((AXIS_TRANSLATIONAL*)p_joint, value[0], value[1]); // 0 lower limit, 1 upper limit
}

};


public partial class AXIS_ROTATIONAL_NET : AXIS_JOINT_NET
{
  public AXIS_ROTATIONAL_NET() { }
/// <summary>
/// Uses the same pattern as the translational joint, with the pointer cast to the rotational type.
/// </summary>
public Double JOINT_VALUE {
    get { return get_joint_value(); }
    set { set_joint_value(value); }
  }
public Double JOINT_OFFSET {
    get { return get_joint_offset(); }
    set { set_joint_offset(value); }
  }
public String  JOINT_LABEL  {
    get { return get_joint_label(); }
    set { set_joint_label(value); }
  }
public int JOINT_ORDER  {
    get { return get_joint_order(); }
    set { set_joint_order(value); }
  }
public Double[]  JOINT_LIMITS {
    get { return get_joint_limits(); }
    set { set_joint_limits(value); }
  }

private unsafe Double get_joint_value()
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return 0.0;
  // The base joint pointer is cast to the rotational type before calling the native getter.
  return ExportInterface.getJointValue((AXIS_ROTATIONAL*)p_joint);
}
private unsafe void set_joint_value(Double val) 
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return  ;
  ExportInterface.changeJointVar((AXIS_ROTATIONAL*)p_joint, val);
}

private unsafe Double get_joint_offset()
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return 0.0;
  return ExportInterface.getOffset((AXIS_ROTATIONAL*)p_joint);
}
private unsafe void set_joint_offset(Double val)  
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return  ;
  ExportInterface.changeJointOffset((AXIS_ROTATIONAL*)p_joint, val);
}

  
private unsafe int get_joint_order()
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return -1;
  // -1 again means no joint was found for the id.
  return ExportInterface.getOrderInGraph((AXIS_ROTATIONAL*)p_joint);
}
private unsafe void set_joint_order(int val)  
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return  ;
  ExportInterface.changeOrder((AXIS_ROTATIONAL*)p_joint, val);
}
private unsafe void set_joint_limits(Double[] value) 
{
  AXIS_JOINT * p_joint = ExportInterface.GJAXIS_JOINT_P_SPACE(this.m_joint_Scene_id) ;
  if(p_joint == null) return  ;
  // As above, the array needs at least two elements once a joint is found.
  ExportInterface.setRange((AXIS_ROTATIONAL*)p_joint, value[0], value[1]); // 0 lower limit, 1 upper limit
}

};

public partial class AXIS_SUBTREE_NET : AXIS_JOINT_NET
{
  public AXIS_SUBTREE_NET() { }
  public Double[] JOINT_ROTATION_CENTER_POINT {
    get { return get_joint_rotation_center_point(); }
    set { set_joint_rotation_center_point(value); }
  }
  public String SUBTREE_PATH {
    get { return get_subtree_path(); }
    set { set_subtree_path(value); }
  }

};


public partial class AXIS_RELATIV_FIXED_NET : AXIS_JOINT_NET
{
  public AXIS_RELATIV_FIXED_NET() { }
  public Double[] JOINT_ROTATION_CENTER_POINT {
    get { return get_joint_rotation_center_point(); }
    set { set_joint_rotation_center_point(value); }
  }

};
}
