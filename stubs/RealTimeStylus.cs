// Microsoft.StylusInput (Tablet PC のペン入力) の RealTimeStylus とそのパケットデータの代わり。
// 対象コントロール上のマウスをペンのパケットに変えて、登録した順にプラグインへ渡す。
// パケットは X, Y (HIMETRIC), 筆圧, 状態 の4つ。右ボタンはペンの消しゴム側 (状態 0x2) とする。
using System.Collections.Generic;
using System.Windows.Forms;

namespace TegakiDat
{
    class RealTimeStylus
    {
        public SyncPluginCollection SyncPluginCollection = new SyncPluginCollection();
        public int XDpi = 96;
        public int YDpi = 96;

        public RealTimeStylus(Control target)
        {
            // Mouse events reach the plugins as soon as this is constructed; the real
            // RealTimeStylus delivers nothing until its Enabled is set to true.
            target.MouseMove += this.target_MouseMove;
            target.MouseDown += this.target_MouseDown;
            target.MouseUp += this.target_MouseUp;
            target.MouseLeave += this.target_MouseLeave;
        }

        private int[] packet(MouseEventArgs e, bool down, bool reverse)
        {
            return new int[] { e.X * 2540 / this.XDpi, e.Y * 2540 / this.YDpi, down ? 1023 : 0, (down ? 0x1 : 0) | (reverse ? 0x2 : 0) };
        }

        private void target_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None)
            {
                InAirPacketsData data = new InAirPacketsData(this.packet(e, false, false));
                // Plugins run on the UI thread and get every notification; the real class calls
                // sync plugins on its pen thread, and only as their DataInterest asks.
                foreach (IStylusSyncPlugin p in this.SyncPluginCollection) p.InAirPackets(this, data);
            }
            else
            {
                PacketsData data = new PacketsData(this.packet(e, true, e.Button == MouseButtons.Right));
                foreach (IStylusSyncPlugin p in this.SyncPluginCollection) p.Packets(this, data);
            }
        }

        private void target_MouseDown(object sender, MouseEventArgs e)
        {
            bool reverse = e.Button == MouseButtons.Right;
            if (reverse)
            {
                //消しゴム側を向けたペンが近づく
                InAirPacketsData inAir = new InAirPacketsData(this.packet(e, false, true));
                foreach (IStylusSyncPlugin p in this.SyncPluginCollection) p.InAirPackets(this, inAir);
            }
            StylusDownData data = new StylusDownData(this.packet(e, true, reverse));
            foreach (IStylusSyncPlugin p in this.SyncPluginCollection) p.StylusDown(this, data);
        }

        private void target_MouseUp(object sender, MouseEventArgs e)
        {
            StylusUpData data = new StylusUpData(this.packet(e, false, e.Button == MouseButtons.Right));
            foreach (IStylusSyncPlugin p in this.SyncPluginCollection) p.StylusUp(this, data);
            if (e.Button == MouseButtons.Right)
            {
                //ペン先側に戻す
                InAirPacketsData inAir = new InAirPacketsData(this.packet(e, false, false));
                foreach (IStylusSyncPlugin p in this.SyncPluginCollection) p.InAirPackets(this, inAir);
            }
        }

        private void target_MouseLeave(object sender, System.EventArgs e)
        {
            StylusOutOfRangeData data = new StylusOutOfRangeData(new int[0]);
            foreach (IStylusSyncPlugin p in this.SyncPluginCollection) p.StylusOutOfRange(this, data);
        }
    }

    class SyncPluginCollection : List<IStylusSyncPlugin>
    {
    }

    /// <summary>
    /// パケットを並べた配列。PacketPropertyCount 個ずつで1パケット
    /// </summary>
    class StylusDataBase
    {
        private int[] _packets;

        public StylusDataBase(int[] packets)
        {
            this._packets = packets;
        }

        public int Count
        {
            get { return this._packets.Length; }
        }

        public int PacketPropertyCount
        {
            // Fixed at 4 here; the real value depends on the packet properties in use.
            get { return 4; }
        }

        public int this[int index]
        {
            get { return this._packets[index]; }
        }
    }

    class InAirPacketsData : StylusDataBase
    {
        public InAirPacketsData(int[] packets) : base(packets) { }
    }

    class PacketsData : StylusDataBase
    {
        public PacketsData(int[] packets) : base(packets) { }
    }

    class StylusDownData : StylusDataBase
    {
        public StylusDownData(int[] packets) : base(packets) { }
    }

    class StylusUpData : StylusDataBase
    {
        public StylusUpData(int[] packets) : base(packets) { }
    }

    class StylusOutOfRangeData : StylusDataBase
    {
        public StylusOutOfRangeData(int[] packets) : base(packets) { }
    }
}
