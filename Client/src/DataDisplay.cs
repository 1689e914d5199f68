/*
 * Shows four channels on one drawing surface, with channels 1 and 2 as on/off LEDs and channels 3
 * and 4 as gauges, each with a label below it. Callers push readings through the write-only Value
 * properties, which forward them to indicators built once in InitializeComponent.
 */
namespace Client {
    using System.ComponentModel;


    public class DataDisplay : Prodige.Drawing.Picture {
        UI.LED led1;
        UI.LED led2;
        UI.HorizontalGauge gauge3;
        UI.HorizontalGauge gauge4;
        Prodige.Drawing.Rectangle label1;
        Prodige.Drawing.Rectangle label2;
        Prodige.Drawing.Rectangle label3;
        Prodige.Drawing.Rectangle label4;

        public DataDisplay() {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only and hidden from the designer's property grid, so it can only be set from
        /// code.
        /// </summary>
        [Browsable(false)]
        public double Value1 {
            set {
                // Only strictly positive values light the LED; zero, negatives and NaN leave it
                // off.
                led1.On = value > 0;
            }
        }

        [Browsable(false)]
        public double Value2 {
            set {
                led2.On = value > 0;
            }
        }

        [Browsable(false)]
        public double Value3 {
            set {
                // Narrowed to float; the gauge range is fixed at -1 to 1 in InitializeComponent.
                gauge3.Value = (float)value;
            }
        }

        [Browsable(false)]
        public double Value4 {
            set {
                gauge4.Value = (float)value;
            }
        }

        /// <summary>
        /// Configures every element between the BeginInit and EndInit calls, and both gauges start
        /// at their maximum of 1. The labels' "Label" style is registered afterwards, with white
        /// 12-unit text.
        /// </summary>
        void InitializeComponent() {
            Prodige.Drawing.Styles.TextAppearance labelText = new Prodige.Drawing.Styles.TextAppearance(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255))))));
            this.gauge3 = new Client.UI.HorizontalGauge();
            this.label3 = new Prodige.Drawing.Rectangle();
            this.gauge4 = new Client.UI.HorizontalGauge();
            this.label4 = new Prodige.Drawing.Rectangle();
            this.led2 = new Client.UI.LED();
            this.label2 = new Prodige.Drawing.Rectangle();
            this.led1 = new Client.UI.LED();
            this.label1 = new Prodige.Drawing.Rectangle();
            ((System.ComponentModel.ISupportInitialize)(this.gauge3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gauge4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.led1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // gauge3
            // 
            this.gauge3.Location = new Prodige.Drawing.Vector(100F, 160F);
            this.gauge3.Maximum = 1F;
            this.gauge3.Minimum = -1F;
            this.gauge3.Size = new Prodige.Drawing.FSize(110F, 28F);
            this.gauge3.Value = 1F;
            // 
            // label3
            // 
            this.label3.DrawAction = Prodige.Drawing.ShapeDrawAction.Text;
            this.label3.Location = new Prodige.Drawing.Vector(100F, 190F);
            this.label3.Size = new Prodige.Drawing.FSize(110F, 30F);
            this.label3.Style = "Label";
            this.label3.Text = "Channel 3";
            // 
            // gauge4
            // 
            this.gauge4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(145)))), ((int)(((byte)(0)))));
            this.gauge4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.gauge4.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.gauge4.Location = new Prodige.Drawing.Vector(100F, 240F);
            this.gauge4.Maximum = 1F;
            this.gauge4.Minimum = -1F;
            this.gauge4.Size = new Prodige.Drawing.FSize(110F, 28F);
            this.gauge4.Value = 1F;
            // 
            // label4
            // 
            this.label4.DrawAction = Prodige.Drawing.ShapeDrawAction.Text;
            this.label4.Location = new Prodige.Drawing.Vector(100F, 270F);
            this.label4.Size = new Prodige.Drawing.FSize(110F, 30F);
            this.label4.Style = "Label";
            this.label4.Text = "Channel 4";
            // 
            // led2
            // 
            this.led2.Location = new Prodige.Drawing.Vector(140F, 80F);
            // 
            // label2
            // 
            this.label2.DrawAction = Prodige.Drawing.ShapeDrawAction.Text;
            this.label2.Location = new Prodige.Drawing.Vector(100F, 110F);
            this.label2.Size = new Prodige.Drawing.FSize(110F, 30F);
            this.label2.Style = "Label";
            this.label2.Text = "Channel 2";
            // 
            // led1
            // 
            this.led1.Color = Client.UI.LEDColor.Green;
            this.led1.Location = new Prodige.Drawing.Vector(140F, 10F);
            // 
            // label1
            // 
            this.label1.DrawAction = Prodige.Drawing.ShapeDrawAction.Text;
            this.label1.Location = new Prodige.Drawing.Vector(100F, 40F);
            this.label1.Size = new Prodige.Drawing.FSize(110F, 30F);
            this.label1.Style = "Label";
            this.label1.Text = "Channel 1";
            // 
            // DataDisplay
            // 
            this.Elements.AddRange(new Prodige.Drawing.Element[] {
                    this.gauge3,
                    this.label3,
                    this.gauge4,
                    this.label4,
                    this.led2,
                    this.label2,
                    this.led1,
                    this.label1});
            labelText.Size = 12F;
            labelText.SizeUnit = System.Drawing.GraphicsUnit.World;
            this.Styles.Add(new Prodige.Drawing.Styles.Style("Label", null, new Prodige.Drawing.Styles.SolidFill(((float)(0))), labelText, null));
            ((System.ComponentModel.ISupportInitialize)(this.gauge3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gauge4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.led1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
