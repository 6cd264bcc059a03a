/*
 * Models the simultaneous (AND) divergence of an SFC chart: a horizontal double bar with one input
 * and two outputs that can be stretched sideways. The constructor picks a default name by target
 * device and numbers it from a counter shared by all instances, which only IncCount advances.
 * PaintItem draws the bar, and InvalidateArea adds the strip to its right for repainting. Validate
 * checks that a transition feeds the bar and that its outputs lead to allowed blocks.
 */
using System;
using System.Drawing;
using SFC.Enumerators;

namespace SFC
{
    [Serializable]
    class DifDivItem: Item
    {
        // Количество экземпляров данного класса
        private static int instanceCount;

        /// <summary>
        /// Base size is 30 by 5 units, and the name is hidden on the canvas. If the target device
        /// is neither ATMT nor FULL, no default name is set here.
        /// </summary>
        public DifDivItem(Point l)
            : base(30, 5, l.X, l.Y, ItemType.DIVERGENCE_DIFFICULT)
        {
            // Создать имя
            // По умолчанию выбираем имя ов зависимости от выбранного шаблона
            if (Canvas.Data.TargetDevice == TargetDevice.ATMT)
                this.Name = "And_Div" + DifDivItem.instanceCount;
            else if (Canvas.Data.TargetDevice == TargetDevice.FULL)
                this.Name = "AND_Divegence" + DifDivItem.instanceCount;

            this.ItemSizeable = ItemSizeable.HORIZONTAL;
            this.FlowPins = true;
            this.PinCount(SFC.Enumerators.PinType.OUTPUT, 2);
            this.PinCount(SFC.Enumerators.PinType.INPUT, 1);
            this.ShowName = false;
            
        }
        public override void InvalidateArea()
        {
            base.InvalidateArea();
            // Инвалидировать прямоугольник, глядя вправо зоны, чтобы показать строку текста
            Canvas._canvas.Invalidate(new Rectangle(Canvas.Point2Px(new Point(location.X + size.Width + 1, location.Y)), Canvas.Point2Px(size)));
        }

        public override void PaintItem(Graphics g)
        {
            // Two filled bars one unit high, one and three units below the top, form the double
            // line. Each bar is one pixel wider than the item's width in pixels.
            using (SolidBrush brush = new SolidBrush(this.Pen.Color))
            {
                g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(new Point(Location.X, Location.Y + 1)), new Size(Canvas.Point2Px(Size.Width) + 1, Canvas.Point2Px(1))));
                g.FillRectangle(brush, new Rectangle(Canvas.Point2Px(new Point(Location.X, Location.Y + 3)), new Size(Canvas.Point2Px(Size.Width) + 1, Canvas.Point2Px(1))));
            }
        }

        public override ValidatingMessage Validate()
        {
            // An input without a connected path ends validation at once with an error.
            if (Inputs[0].Path != null && Inputs[0].Path.PathStatus == PathStatus.CONNECT)
            {
                // Проверить корректность предыдущего блока
                Item prevItem = this.PreviousItem();
                if (prevItem == null)
                    return new ValidatingMessage(this, MessageType.ERROR, "Simultaneous divergence is not connected.");
                else
                    if (prevItem.ItemType == ItemType.TRANSITION)
                    {
                        // Проверить следующий блок
                        Item nextItem;
                        // Counts outputs that have no path or whose path is not in the CONNECT
                        // state.
                        int pinWichHaveNotConnected = 0;
                        // The first connected output that leads to a transition, a convergence,
                        // another divergence or the start block returns its error at once, so
                        // later pins are not looked at.
                        foreach (Pin pin in Outputs)
                        {
                            if (pin.Path == null)
                                pinWichHaveNotConnected++;
                            else if (pin.Path != null && pin.Path.PathStatus == PathStatus.CONNECT)
                            {
                                nextItem = this.NextItem(pin);
                                if (nextItem == null)
                                    return new ValidatingMessage(this, MessageType.ERROR, "Simultaneous divergence is not connected.");
                                else switch (nextItem.ItemType)
                                    {
                                        case ItemType.TRANSITION: return new ValidatingMessage(this, MessageType.ERROR, "Output can not be connect with transition block.");
                                        case ItemType.KONVERGENCE_DIFFICULT: return new ValidatingMessage(this, MessageType.ERROR, "Output can not be connect with simultaneous convergence block.");
                                        case ItemType.DIVERGENCE_DIFFICULT: return new ValidatingMessage(this, MessageType.ERROR, "Output pin can not be connect with simultaneous divergence block.");
                                        case ItemType.START: return new ValidatingMessage(this, MessageType.ERROR, "Output pin can not be connect with start block.");
                                        case ItemType.KONVERGENCE_SIMPLE: return new ValidatingMessage(this, MessageType.ERROR, "Output pin can not be connect with simple convergence block.");
                                    }

                            }
                            else
                            {
                                pinWichHaveNotConnected++;
                                
                            }
                        }//foreach
                        // With two outputs: none open returns null, one open gives a warning, and
                        // both open give an error.
                        if (pinWichHaveNotConnected != this.Outputs.Count)
                        {
                            if (pinWichHaveNotConnected == 0) return null;
                            else return new ValidatingMessage(this, MessageType.WARNING, "Some output pins is not connected.");
                        }
                        else return new ValidatingMessage(this, MessageType.ERROR, "Simultaneous divergence is not connected.");
                    }
                    else return new ValidatingMessage(this, MessageType.ERROR, "Input pin must be connect with transition block.");
            }
            else return new ValidatingMessage(this, MessageType.ERROR, "Simultaneous divergence is not connected.");
        }

        /// <summary>
        /// Advances the shared counter used in default names. The constructor never calls it, so
        /// callers decide when the next number is used.
        /// </summary>
        public void IncCount()
        {
            DifDivItem.instanceCount++;
        }
    }
}
