using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

using GL = GLVisualizerNET;

using AlnoTo;

namespace GarviNia.ModelOperations
{
    public class SpecialOps
    {
        private ModelHandling.ModelItems.HeadChange _headChange;
        private ModelHandling.ModelItems.RotaryTable _rotTable;
        private ModelHandling.ModelItems.ToolMeasProbe _toolMeas;
        private ModelHandling.ModelItems.ChuckAndJaws _chuck;
        private ModelHandling.ModelItems.Housing _housing;
        private ModelHandling.ModelItems.ShowHide _showHandling;

        public byte HeadChangeEventCnt { get { return _headChange != null ? _headChange.HeadChangeEventCnt : (byte)0; } } 
        public byte MeasChangeEventCnt { get { return _toolMeas != null ? _toolMeas.MeasChangeEventCnt : (byte)0; } }
        public byte ChuckChangeEventCnt { get { return _chuck != null ? _chuck.ChuckChangeEventCnt : (byte)0; } }

        GLVisualizerNET.SceneHandler vHandler = null;

        public SpecialOps()
        {
            _headChange = new ModelHandling.ModelItems.HeadChange();
            _rotTable = new ModelHandling.ModelItems.RotaryTable();
            _toolMeas = new ModelHandling.ModelItems.ToolMeasProbe();
            _chuck = new ModelHandling.ModelItems.ChuckAndJaws();
            _housing = new ModelHandling.ModelItems.Housing();
            _showHandling = new ModelHandling.ModelItems.ShowHide();
        }

        public void Init(ModelHandling.ModellingData iModelData)
        {
            vHandler = iModelData.ScHandler;
            _headChange.Init(iModelData);
            _rotTable.Init(iModelData, _showHandling);
            _toolMeas.Init(iModelData, _showHandling);
            _chuck.Init(iModelData);
            _housing.Init(iModelData, _showHandling);
            _showHandling.Init(iModelData);
        }


        public void Lookup()
        {
            try
            {
                //Bereits bekannte und registrierte IDs zurücksetzen
                _headChange.StartLookup();
                _rotTable.StartLookup();
                _toolMeas.StartLookup();
                _chuck.StartLookup();
                _housing.StartLookup();
                //Für den nächsten Durchlauf wird Suche vom Scenegraph aus neu gestartet

                //Suche entsprechende Nodes im übergebenen Scenegraph
                int[] ids = vHandler.AllNodeID;
                GL.TrNodeTypeNet trtype = GL.TrNodeTypeNet.NODE_GLMESH;
                int id = -1;
                string nodename = "";

                for (int i = 0; i != ids.Length; ++i)
                {
                    id = ids[i];
                    nodename = vHandler.GetNodeName(id);

                    if (nodename != null)
                    {
                        //Trafos nach ausgewählten Rechteck-Nodes und Tasterkugeln durchsuchen
                        trtype = vHandler.GetTrNodeType(id);
                        if (trtype != GL.TrNodeTypeNet.NODE_GLMESH
                            && trtype != GL.TrNodeTypeNet.NODE_MATERIAL
                            && trtype != GL.TrNodeTypeNet.NODE_ROTATESHAPE)
                        {
                            _headChange.RegisterNode(id, nodename, trtype); //Registervorgang durchzuführen, überprüft Sonderfälle, merkt sich ID
                            _rotTable.RegisterNode(id, nodename, trtype); //Registervorgang durchzuführen, überprüft Sonderfälle, merkt sich ID
                            _toolMeas.RegisterNode(id, nodename, trtype); //Registervorgang durchzuführen, überprüft Sonderfälle, merkt sich ID
                            _chuck.RegisterNode(id, nodename, trtype); //Registervorgang durchzuführen, überprüft Sonderfälle, merkt sich ID
                            _housing.RegisterNode(id, nodename, trtype); //Registervorgang durchzuführen, überprüft Sonderfälle, merkt sich ID
                        }
                    }
                }
                _headChange.SaveHeadNodes(); //Bestimmt die Elternknoten, werden nach einem Wechsel ausgetauscht
                _rotTable.SaveRotTableNodes();
                _toolMeas.SaveMeasNodes();
                _chuck.SaveChuckNodes();
                _housing.SaveHousingNodes();
            }
            catch (Exception e)
            {
                string str = e.Message;
                TelmeDor.Config.Debug.Write($"GarviNia LookupMeasNodesMain: {str}");   //Zu Visu
            }
        }

        public void ModalInfo_EventMCode(int chIndex, int Group, int Value, EventArgs e)
        {
            _headChange.ModalInfo_EventMCode(chIndex, Group, Value, e);
            _toolMeas.ModalInfo_EventMCode(chIndex, Group, Value, e);
            _chuck.ModalInfo_EventMCode(chIndex, Group, Value, e);
        }

        //Enthält alle Statusänderungen
        public struct StateChanges
        {
            public bool HeadChanged { get; }
            public bool ToolMeasCollChanged { get; }
            public bool ChuckStateChanged { get; }
            public bool UpdateReq { get { return HeadChanged; } }

            public StateChanges(bool iHeadChanged, bool iToolMeasCollChanged, bool iChuckChanged)
            {
                HeadChanged = iHeadChanged;
                ToolMeasCollChanged = iToolMeasCollChanged;
                ChuckStateChanged = iChuckChanged; ;
            }
        }

        /// <summary>
        /// Methode wird alle ~30ms aufgerufen.
        /// </summary>
        public StateChanges ExeChangeCmds(bool iChangeHead, bool iChangeToolMeasColl, bool iChangeChuckState)
        {
            //Wende den Headwechsel-Cmd an, falls HW Signal etc
            bool headChanged = iChangeHead && _headChange != null ? _headChange.HeadChangeCmd() : false;
            //Wende falls notwendig MeasStateChangeCmd an
            bool toolMeasCollChanged = iChangeToolMeasColl && _toolMeas != null ? _toolMeas.MeasStateChangeCmd() : false;
            //Wende ChuckChangeCmd an
            bool chuckStateChanged = false;
            if (iChangeChuckState && _chuck != null)
            {_chuck.ChuckStateChangeCmd(); chuckStateChanged = true; }

            return new StateChanges(headChanged, toolMeasCollChanged, chuckStateChanged);
        }

        public struct PLCValChanges
        {
            public SortedList<int, bool> RotTableVisChngd { get; }
            public SortedList<int, bool> StockVisChngd { get; }
            public SortedList<int, float> JointValChngd { get; }
            public SortedList<int, float> CollValChngd { get; }
            public bool  UpdateReq { get; }
            public PLCValChanges(SortedList<int, bool> iRotTblVis, SortedList<int, bool> iStockVis, SortedList<int, float> iJtValChngd, SortedList<int, float> iCollValChngd, bool iUpdateReq)
            {
                RotTableVisChngd = iRotTblVis;
                StockVisChngd = iStockVis;
                JointValChngd = iJtValChngd;
                CollValChngd = iCollValChngd;
                UpdateReq = iUpdateReq;
            }
        }

        public PLCValChanges ReadPLCValues(SortedList<int, AlnoTo.Direct.Channel.GraphicsSolid.sToolAndWorkStruct> iStockDatas)
        {
            bool updateReq = false;
            bool needUpdate = false;

            needUpdate |= _toolMeas.ReadPLCValue(ref updateReq);
            //ReadPLCValue wird von RotaryTable, ToolMeasProbe, ChuckAndJaws aufgerufen, dort werden die im Template enthaltenen Zellen an das Modell weitergegeben
            needUpdate |= _rotTable.ReadPLCValue(ref updateReq);
            needUpdate |= _chuck.ReadPLCValue(iStockDatas, ref updateReq);

            return new PLCValChanges(_rotTable.TableVisibleChngd, _rotTable.StockVisibleChngd, _chuck.JointValChngd, _chuck.CollValChngd, needUpdate);
        }

        /// <summary>
        /// Methode wird nur in GarviNiaForm aufgerufen, wenn ein Legacy-Asset (kein Template) vorhanden ist.
        /// Visibility-Berechnung der "Item"-Nodes im RotaryTable-Asset. Name RotaryTable achten.
        /// </summary>
        public SortedList<int, bool> GetShowHideStates()
        {
            SortedList<int, bool> showHideRoot = _rotTable.GetShowHideRootItemsAndStates();
            return showHideRoot;
        }

        public bool SetVisible(bool iHousing)
        {
            return _housing.SetVisibleHousing(iHousing);
        }
        /// <summary>
        /// Methode wird von aussen aufgerufen. Change-5D-Parameter an Methode binden.
        /// </summary>
        public bool FiveAxParamChanged(int iChannel)
        {
            return _rotTable.MoveCmd(iChannel);
        }
        /// <summary>
        /// Methode wird von aussen aufgerufen.
        /// Liefert alle von PLC angeforderten Messtaster, die aktiv in Bewegung geschaltet werden sollen.
        /// Diese Taster bewegen sich nur in Richtung, Z.B. Tastermass, sie sind an den Maschinenachsen gekoppelt.
        /// </summary>
        public List<ModelHandling.ModelItems.ToolMeasProbe.MeasCollisionItemData> GetCollItems()
        {
            List<ModelHandling.ModelItems.ToolMeasProbe.MeasCollisionItemData> items = new List<ModelHandling.ModelItems.ToolMeasProbe.MeasCollisionItemData>();
            if (_toolMeas != null) items = _toolMeas.GetMeasCollSafety();
            _toolMeas.ResetMeasCollSafety();
            return items;
        }
        /// <summary>
        /// Sammelt rekursiv die Kinder-Nodes
        /// </summary>
        public static void GetAllChildrenIDs(GLVisualizerNET.SceneHandler iHandler, int iID, ref List<int> rChildren)
        {
            int[] chids = iHandler.GetChildrenNodeIDs(iID);
            for(int i = 0; i < chids.Length; i++)
            {
                 rChildren.Add(chids[i]);
                GetAllChildrenIDs(iHandler, chids[i], ref rChildren);           
            }
        }

    }

    public class SyncCmd
    {
        private ModelTree.Command.AsyncCMD _asyncCmd;

        public void Init(ModelTree.Command.AsyncCMD iAsyncCmd)
        {
            _asyncCmd = iAsyncCmd;
        }

        public T CallSyncCmd<T>(ModelTree.Command.AsyncCMDBase<T> iCmd)
        {
            return _asyncCmd != null ? _asyncCmd.SyncExecute<T>(iCmd) : default(T);
        }
    }
}
