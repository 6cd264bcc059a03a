using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;



namespace SFC
{
    // ColorComboAgent  control implementation
    public class ColorComboAgent
    {
        /// <summary>
        /// Owner-drawn colour list bound to colorArray; index 0 is reserved for the custom colour
        /// and is overwritten whenever a colour outside the standard set is chosen.
        /// </summary>
        ComboBox box;
        Color[] colorArray;
        Color currentColor;
        bool useCustomColor;
        bool SelectedIndexChangedEventEnabled;
        Pen rectPen = new Pen(Color.Black);


        public ColorComboAgent(ComboBox comboBox)
        {
            // The standard values supply the named colours; slot 0 is taken first so every
            // standard colour sits at its own list index plus one.
            ColorConverter colorBuilder = new ColorConverter();
            ICollection colors = colorBuilder.GetStandardValues();

            // Конвертировать интерфейс Коллекции (.ICollections) в массив .Color
            colorArray = new Color[colors.Count+1];
            colorArray[0] = Color.White;
            colors.CopyTo(colorArray, 1);
            // Setting the flag only after InitializeList keeps the binding done there from firing
            // the colour dialog while the control is still being built.
            InitializeList(comboBox);
            SelectedIndexChangedEventEnabled = true;
        }

        private void InitializeList(ComboBox comboBox)
        {
            // Учитывая список, выберем его и настроим необходимые опции.
            box = comboBox;
            // DropDownList stops typed text, so the selection is always a bound index or -1.
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.DrawMode = DrawMode.OwnerDrawVariable;
            box.DrawItem += new DrawItemEventHandler(DrawItemHandler);
            box.SelectedIndexChanged += new EventHandler(box_SelectedIndexChanged);
            box.EnabledChanged += new EventHandler(box_EnabledChanged); 
            LoadColorsToBox();
        }



        /// <summary>
        /// The border pen also colours the name text, so a disabled box draws both in the inactive
        /// border colour.
        /// </summary>
        private void box_EnabledChanged(object sender, EventArgs e)
        {
            if (box.Enabled)
                rectPen = new Pen(Color.Black);
            else rectPen = new Pen(SystemColors.InactiveBorder);
        }

        
        /// <summary>
        /// Binding is skipped when the box already holds two or more items, so a prefilled list is
        /// kept as is.
        /// </summary>
        private void LoadColorsToBox()
        {
            // Только загружают цвета, если список не был связан
            if (box.Items.Count < 2)
            { box.DataSource = colorArray; }
        }



        /// <summary>
        /// Index 0 or -1 opens the colour dialog instead of reading the array, because that slot
        /// holds the custom entry rather than a standard colour.
        /// </summary>
        private void box_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared by the Color setter while it moves the selection, so assigning a colour in
            // code never reopens the dialog.
            if (!SelectedIndexChangedEventEnabled)
                return;

            if (box.SelectedIndex > 0)
            {
                // Получить индекс.
                currentColor = colorArray[box.SelectedIndex];
            }
            else
            {
                //Слелать выбор цвета пользователем.
                using (ColorDialog colorDialog = new ColorDialog())
                {
                    // The dialog starts on the current colour; Cancel keeps the colour and puts
                    // the selection back on its entry.
                    colorDialog.Color = this.Color;
                    if (colorDialog.ShowDialog() == DialogResult.OK)
                        this.Color = colorDialog.Color;
                    else
                        this.Color = currentColor;
                }
            }
        }
        /// <summary>
        /// Получить или установить цвет
        /// </summary>
        public Color Color
        {
            get
            {
                return currentColor;
            }
            // Takes the first standard entry equal to the value; a colour with no match goes into
            // slot 0 and is shown as "Custom".
            set
            {
                int index = -1;
                currentColor = value;
                // Slot 0 holds the custom colour, so the search starts at the standard entries.
                for (int i = 1; i < this.colorArray.Length; i++)
                {
                    // Color equality also compares name and kind, so a known colour made from ARGB
                    // values does not match its named entry and lands in slot 0.
                    if (colorArray[i] == value)
                    {
                        index = i;
                        break;
                    }
                }
                useCustomColor = (index == -1);
                if (useCustomColor)
                {
                    colorArray[0] = currentColor;
                    index = 0;
                }
                // The handler is muted around the index change so setting slot 0 here does not
                // open the dialog again.
                SelectedIndexChangedEventEnabled = false;
                box.SelectedIndex = index;
                this.SelectedIndexChangedEventEnabled = true;
                // Refresh repaints slot 0, whose colour may have changed while its index stayed
                // the same.
                box.Refresh();
            }
        }

        // основная функция рисования, чтобы имитировать цветовой пикер.
        // Нарисует цвет и отобразить цвет имени
        private void DrawItemHandler(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // With no item to draw (index -1) only the background is painted.
            if (e.Index < 0)
                return;
            // The swatch is a square as wide as the item is high, with one pixel of margin above
            // and below; e.g. a 16 px item gives a 16 by 14 swatch at x = 3.
            Rectangle rectArea = new Rectangle(3, e.Bounds.Top + 1, e.Bounds.Height, e.Bounds.Height - 2);
            Rectangle rectAreaBorder = new Rectangle(3, e.Bounds.Top + 1, e.Bounds.Height - 1, e.Bounds.Height - 2);
            e.Graphics.FillRectangle(new SolidBrush(colorArray[e.Index]), rectArea);
            e.Graphics.DrawRectangle(rectPen, rectAreaBorder);

            // отобразить имя цвета и элемент первым в списке произвольного цвета
            if (e.Index > 0)
            {
                RectangleF rectF = new RectangleF(
                        e.Bounds.X + rectArea.Width + 2,
                        e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                e.Graphics.DrawString(colorArray[e.Index].Name, this.box.Font, new SolidBrush(rectPen.Color), rectF);

            }
            else
            {
                if (useCustomColor)
                {
                    RectangleF rectF = new RectangleF(
                                  e.Bounds.X + rectArea.Width,
                                  e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    e.Graphics.DrawString("Custom", box.Font, Brushes.Black, rectF);
                }
                else
                {
                    RectangleF rectF = new RectangleF(
                            e.Bounds.X + rectArea.Width + 2,
                           e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                    e.Graphics.DrawString("Custom...", box.Font, Brushes.Black, rectF);

                }
            }
        }
    }
}
