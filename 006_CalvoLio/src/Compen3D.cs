/*
 * Holds a per-channel 3D grid of point3D compensation values in memory, saves it to a sparse
 * binary file and loads it back, passing each loaded point on through Compen.SetComp3D. Writes
 * through the indexer set a dirty flag that Save checks, so Save rewrites the file only after a
 * change and keeps the previous file as an .old backup. Open reads a copy of the file placed under
 * Config.PathNameMemConfig. It falls back to the backup on most failures, and creates the file
 * from the current grid when the file is missing. Loading reports progress through a counter that
 * the caller passes in and gets back.
 */
using System;
using System.IO;
using AlnoTo.Direct.Parameters;
using static AlnoTo.Direct.Parameters.Compen;
using TelmeDor;
using MiriRel;

namespace CalvoLio
{
    /// <summary>
    /// Compensation 3D
    /// </summary>
    public class Compen3D
    {
        /// <summary>
        /// False after any indexer write. Save writes to disk only while this is false and sets it
        /// back after a successful write; Open sets it after a successful read.
        /// </summary>
        bool saved = true;
        /// <summary>
        /// Base file name that Save and Open append to the caller's path, so the path must already
        /// end with a separator, e.g. "cfg/" gives "cfg/Compen3D.cmp".
        /// </summary>
        string name = "Compen3D";
        /// <summary>
        /// Indexed [channel, x, y, z], so each channel holds NumberOfPoints3DComp cubed points,
        /// e.g. 10 gives 1000.
        /// </summary>
        point3D[,,,] comp = new point3D[Config.NumberOfChannels, Config.NumberOfPoints3DComp, Config.NumberOfPoints3DComp, Config.NumberOfPoints3DComp];

        ///<summary>
        ///Default Constructor
        ///</summary>
		public Compen3D()
        {
            // Fills the grid with all-zero points, which Save treats as empty and does not write.
            point3D xyz = new point3D();
            xyz.X = 0.0f;
            xyz.Y = 0.0f;
            xyz.Z = 0.0f;

            for (int ch = 0; ch < Config.NumberOfChannels; ch++)
                for (int ix = 0; ix < Config.NumberOfPoints3DComp; ix++)
                    for (int iy = 0; iy < Config.NumberOfPoints3DComp; iy++)
                        for (int iz = 0; iz < Config.NumberOfPoints3DComp; iz++)
                            comp[ch, ix, iy, iz] = xyz;
        }

        /// <summary>
        /// Compensation value at the given index
        /// </summary>
        /// <param name="ch">Channel</param>
        /// <param name="x">Index in x-Richtung</param>
        /// <param name="y">Index in y-Richtung</param>
        /// <param name="z">Index in z-Richtung</param>
        public point3D this[int ch, int x, int y, int z]
        {
            get { return comp[ch, x, y, z]; }
            // Marks the data dirty so the next Save writes it; reading does not.
            set { comp[ch, x, y, z] = value; saved = false; }
        }

        /// <summary>
        /// Save compensation
        /// </summary>
        /// <param name="_path">Path</param>
        public bool Save(string _path)
        {
            try
            {
                // With no change since the last save or load, nothing is written and the method
                // still returns true.
                if (!saved)
                {
                    string _filename = _path + this.name + ".cmp";
                    string _fileBackup = _path + this.name + ".old";

                    // Keeps the previous file as the .old backup that Open falls back to. A
                    // missing file on the first save is ignored; other copy failures are reported
                    // but do not stop the save.
                    try { File.Copy(_filename, _fileBackup, true); }
                    catch (System.IO.FileNotFoundException) { }
                    catch { CMessages.SetMsgFromCSharp(MessageProcIndex.Parameter, 9, 63, 0, 0, 0, 0.0, this.name); }

                    float sum = 0;
                    point3D xyz;
                    // Taken before the write creates the file, so the event can tell a new file
                    // from an overwritten one.
                    bool fold = new FileInfo(_filename).Exists;

                    // open file for writing
                    using (BinaryWriter bw = new BinaryWriter(File.Open(_filename, FileMode.Create)))
                    {
                        // save all compensation data sets 
                        for (int ch = 0; ch < Config.NumberOfChannels; ch++)
                            for (int ix = 0; ix < Config.NumberOfPoints3DComp; ix++)
                                for (int iy = 0; iy < Config.NumberOfPoints3DComp; iy++)
                                    for (int iz = 0; iz < Config.NumberOfPoints3DComp; iz++)
                                    {
                                        xyz = comp[ch, ix, iy, iz];

                                        // Only non-zero points are stored, each as a 28-byte
                                        // record of four Int32 indices and three floats. Points
                                        // left out are not set when loading and keep the new
                                        // array's default.
                                        if (xyz.X != 0.0f || xyz.Y != 0.0f || xyz.Z != 0.0f)
                                        {
                                            bw.Write(ch);
                                            bw.Write(ix);
                                            bw.Write(iy);
                                            bw.Write(iz);
                                            bw.Write(xyz.X);
                                            bw.Write(xyz.Y);
                                            bw.Write(xyz.Z);
                                            // Running sum of all written components, e.g. a single
                                            // point (1, 2, 3) gives 6. openfile adds the
                                            // components in the same file order, so the two float
                                            // sums can match exactly.
                                            try { sum += xyz.X + xyz.Y + xyz.Z; }
                                            catch (System.OverflowException) { sum = xyz.X + xyz.Y + xyz.Z; }
                                        }
                                    }
                        // write end tag 
                        bw.Write(Int32.MaxValue);
                        // write the sum for checking
                        bw.Write(sum);
                    }
                    // Raised only after the writer is disposed, so the file is complete when
                    // listeners are told.
                    VELRETOREventClass.EventFileModifiedFire(_filename, fold);
                    // Cleared only on success, so after an exception the data stays dirty and a
                    // later Save tries again.
                    saved = true;
                }
                return true;
            }
            catch { CMessages.SetMsgFromCSharp(MessageProcIndex.Parameter, 9, 64, 0, 0, 0, 0.0, this.name); return false; }
        }

        /// <summary>
        /// Open compensation
        /// </summary>
        /// <param name="_path">Path</param>
        public int Open(string _path, int currLoad)
        {
            try
            {
                string _filenameSource = _path + this.name + ".cmp";
                // Reading works on this copy, which overwrites any earlier copy.
                string _filename = Config.PathNameMemConfig + this.name + ".cmp"; //for fast reading
                // A missing source makes this copy throw FileNotFoundException, which forces saved
                // to false and saves the current grid so the file exists afterwards. Any other
                // failure goes to the backup.
                File.Copy(_filenameSource, _filename, true);

                // currLoad is the progress counter, and its advanced value is returned to the
                // caller.
                currLoad = openfile(_filename, currLoad);
                saved = true;
                return currLoad;
            }
            catch (System.IO.FileNotFoundException) { saved = false; Save(_path); return currLoad; }
            catch
            {
                // Reads the backup in place, without the memory copy. If that also fails, comp is
                // replaced by a fresh array, discarding any points already read, and currLoad is
                // returned unchanged.
                try
                {
                    currLoad = openfile(_path + this.name + ".old", currLoad);
                    CMessages.SetMsgFromCSharp(MessageProcIndex.Parameter, 9, 65, 0, 0, 0, 0.0, this.name);
                    return currLoad;
                }
                catch { comp = new point3D[Config.NumberOfChannels, Config.NumberOfPoints3DComp, Config.NumberOfPoints3DComp, Config.NumberOfPoints3DComp]; CMessages.SetMsgFromCSharp(MessageProcIndex.Parameter, 9, 66, 0, 0, 0, 0.0, this.name); return currLoad; }
            }
        }

        private int openfile(string _filename, int currLoad)
        {
            int ch = 0, ix = 0, iy = 0, iz = 0, i = 0;
            float sum = 0.0f;
            bool error = false;
            // Starts from an empty grid so that points absent from the file do not keep their old
            // values.
            comp = new point3D[Config.NumberOfChannels, Config.NumberOfPoints3DComp, Config.NumberOfPoints3DComp, Config.NumberOfPoints3DComp];

            using (BinaryReader br = new BinaryReader(File.OpenRead(_filename)))
            {
                // Reads until the stream ends. A file that ends without the tag is never checked
                // against a sum.
                while (br.BaseStream.Length > br.BaseStream.Position)
                {
                    ch = br.ReadInt32();
                    // Int32.MaxValue in the channel slot is the end tag written by Save, and it is
                    // followed by the float sum.
                    if (ch != Int32.MaxValue)
                    {
                        i++;
                        ix = br.ReadInt32();
                        iy = br.ReadInt32();
                        iz = br.ReadInt32();
                        point3D value = new point3D();
                        value.X = (float)br.ReadSingle();
                        value.Y = (float)br.ReadSingle();
                        value.Z = (float)br.ReadSingle();

                        // An out-of-range index throws here and abandons the load, which sends
                        // Open to its fallback.
                        comp[ch, ix, iy, iz] = value;
                        try { sum += value.X + value.Y + value.Z; }
                        catch (System.OverflowException) { sum = value.X + value.Y + value.Z; }

                        // A failed send is reported only once per load, but the point stays in
                        // comp and loading continues.
                        if (SendCpp(ch, ix, iy, iz, value))
                        {
                            // Progress fires on every 2000th record whose send succeeded, e.g.
                            // 5000 records that are all sent advance currLoad twice.
                            if (i % 2000 == 0)
                            {
                                VELRETOREventClass.EventWelcomeDataWriteFire(WelcomeProcIndex.Param, currLoad, this.name);
                                currLoad++;
                            }
                        }
                        else
                        {
                            if (!error)
                            {
                                error = true; CMessages.SetMsgFromCSharp(MessageProcIndex.Parameter, 9, 67, 0, 0, 0, 0.0, this.name);
                            }

                        }
                    }
                    else
                    {
                        var sumFile = br.ReadSingle();

                        // A mismatch is reported, but the loaded values are kept.
                        if (sumFile != sum)
                        {
                            CMessages.SetMsgFromCSharp(MessageProcIndex.Parameter, 9, 68, 0, 0, 0, 0.0, this.name);
                        }
                    }
                }
            }
            return currLoad;
        }

        public bool SendCpp(int ch, int x, int y, int z, point3D value)
        {
            // Any result that Convert.ToBoolean treats as true counts as success, and any
            // exception counts as failure.
            try { if (Convert.ToBoolean(Compen.SetComp3D(ch, x, y, z, value))) return true; else return false; }
            catch { return false; }
        }
    }
}
