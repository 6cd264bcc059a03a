/*
 * Checks an SFC chart against the limits of the ATMT (Telretia) target and turns it into a state
 * transition table with a timeout for each step. BuildSTTable calls Validate first, and Validate
 * refills the inherited errors and warnings lists. Rows are built from every transition only when
 * no error was recorded, and rows leaving the start block are placed at the front. The step limit
 * and the row limit come from the constructor. Whatever the outcome, the lists and the table (null
 * on failure) go to fireEvent, and true is returned only when ToMMFile writes the table while
 * Program.openFromTelretia is set.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

 namespace SFC
{
    public class BuildToTelretia : Build
    {
        /// <summary>
        /// Upper bound on start plus step blocks. It is also the length of the timeout array, so
        /// step numbers must stay below it.
        /// </summary>
        int maxNStep;
        /// <summary>
        /// Upper bound on the number of rows in the built table, checked only after all rows exist.
        /// </summary>
        int maxNTR;

        public BuildToTelretia(int nstep, int ntr)
            : base()
        {
            this.maxNStep = nstep;
            this.maxNTR = ntr;
        }


        public override bool Validate()
        {
            // New lists on every call keep messages from an earlier run out of this one; the
            // return value depends only on the errors list.
            errors = new List<ValidatingMessage>();
            warnings = new List<ValidatingMessage>();
            
            // Вызов валидации шджлжв
            int i ;
            ValidatingMessage message;
            // Each item reports at most one message from its own Validate, and null means it found
            // nothing.
            for(i = 0; i < Canvas.Data.AllShapes.Count; i++)
            {
                if (Canvas.Data.AllShapes[i].ShapeType == ShapeType.ITEM)
                {
                    message = (Canvas.Data.AllShapes[i] as Item).Validate();
                    if (message != null)
                    {
                        if (message.MessageType == SFC.Enumerators.MessageType.ERROR) errors.Add(message);
                        else warnings.Add(message);
                    }
                }
            }
            // Проверка существования начального блока блока
            if (Canvas.Data.AllShapes.FindAll(new Predicate<Shape>(isStartBlock)).Count == 0) 
                errors.Add(new ValidatingMessage(null, SFC.Enumerators.MessageType.ERROR, "Missing start (initial) block."));
            // Проверка колчества начальных блоков
            if (Canvas.Data.AllShapes.FindAll(new Predicate<Shape>(isStartBlock)).Count > 1)
                errors.Add(new ValidatingMessage(null, SFC.Enumerators.MessageType.ERROR, "To much start(initials) blocks."));
            // Проверка колчества всех типов блоков
            if (Canvas.Data.AllShapes.FindAll(new Predicate<Shape>(isStartBlock)).Count + Canvas.Data.AllShapes.FindAll(new Predicate<Shape>(isStepBlock)).Count > maxNStep)
                errors.Add(new ValidatingMessage(null, SFC.Enumerators.MessageType.ERROR, "To much states (step blocks). For ATMT (Telretia) max " + (maxNStep-1) +"steps blocks + start (initial) block ."));
            // Проверка имен блоков
            Regex reg1 = new Regex("^C[0-9][0-5]?$"); // C0 - C15/63
            // Step names take a digit 1-9 and an optional second digit 0-5, so Q1, Q9 and Q15 pass
            // while Q0 and Q16 fail; Q20 matches the pattern but is still rejected below when
            // maxNStep is 16.
            Regex reg2 = new Regex("^Q[1-9][0-5]?$");  // Q1 - Q15/63
            foreach (Shape s in Canvas.Data.AllShapes)
            {
                if (s.ShapeType == ShapeType.ITEM)
                {
                    Item item = ((Item)s);
                    if (item.ItemType == SFC.Enumerators.ItemType.TRANSITION)
                    {
                        // The pattern is C, one digit and an optional 0-5, so C0 and C15 pass and
                        // C16 fails.
                        if (!reg1.IsMatch(item.Name))
                            errors.Add(new ValidatingMessage(item, SFC.Enumerators.MessageType.ERROR, "Bad block name! (C*), *... N."));
                    }
                    else if (item.ItemType == SFC.Enumerators.ItemType.STEP)
                    {
                        // The number also indexes the timeouts, so it must stay below maxNStep.
                        if (!reg2.IsMatch(item.Name) || int.Parse(item.Name.Substring(1)) >= maxNStep)
                            errors.Add(new ValidatingMessage(item, SFC.Enumerators.MessageType.ERROR, "Bad block name! (Q*), *... N-{0}."));
                    }
                    else if(item.Name.Length>16)
                        warnings.Add(new ValidatingMessage(item, SFC.Enumerators.MessageType.WARNING, "Block name is quite long."));
                    // Проверка уникальности свойства name
                    actualName = item.Name;
                    // sameName reads actualName, so that field has to be set just before this
                    // search. Duplicates are errors only for items other than transitions and
                    // labels, and each duplicate reports its own error.
                    if (Canvas.Data.AllShapes.FindAll(new Predicate<Shape>(sameName)).Count > 1 && ((Item)s).ItemType != SFC.Enumerators.ItemType.TRANSITION && ((Item)s).ItemType != SFC.Enumerators.ItemType.LABEL)
                        errors.Add(new ValidatingMessage(item, SFC.Enumerators.MessageType.ERROR, "Bad block name! Name have to be unique."));
                }
            }

            // Вернуть результат
            if (errors.Count == 0) return true;
            else return false;
        }

        /// <summary>
        /// Rows are built only after Validate passes, so the rest of this method relies on block
        /// names and connections having been checked.
        /// </summary>
        public override bool BuildSTTable()
        {
            // Если успешно пройдена процедура проверки корректности программы
            if (Validate())
            {
                // Проход по всем блокам TransitionItem
                 STTable = new STTable();
                    // Indexed by step number: slot 0 holds the start block and slot n the step Qn,
                    // so with maxNStep 16 it covers indices 0 to 15.
                    double[] times = new double[maxNStep];
                Item previous;
                Item next;
                STTableRow row;

                // Each transition yields one or more rows, and each row links a source step, the
                // transition and a target step.
                foreach (TransitionItem transition in Canvas.Data.AllShapes.FindAll(new Predicate<Shape>(isTransitionBlock)))
                {
                    previous = transition.PreviousItem();
                    row = null; //сброс значения строки
                    // From a plain step, rows are appended in the order the transitions are found.
                    if (previous.ItemType == SFC.Enumerators.ItemType.STEP)
                    {
                        // A target that is not a step or start is treated as a divergence, and
                        // each item after it gets its own row; a transition into a divergence with
                        // two branches yields two rows.
                        next = transition.NextItem();
                        // Если этого блок не блок деления
                        if (next.ItemType == SFC.Enumerators.ItemType.STEP || next.ItemType == SFC.Enumerators.ItemType.START)
                        {
                            row = new STTableRow(previous as StepItem, transition, next as StepItem);
                            STTable.AddRow(row);
                        }
                        else foreach (Item nextItem in next.NextItems())
                            {
                                StepItem step = nextItem as StepItem;
                                row = new STTableRow(previous as StepItem, transition, step);
                                STTable.AddRow(row);
                            }
                    }
                    else if (previous.ItemType == SFC.Enumerators.ItemType.START)
                    {
                        // Rows out of the start block go through AddRowToBegin, which puts them
                        // ahead of all step rows.
                        next = transition.NextItem();
                        // Если этого блок не блок деления
                        if (next.ItemType == SFC.Enumerators.ItemType.STEP || next.ItemType == SFC.Enumerators.ItemType.START)
                        {
                            row = new STTableRow(previous as StepItem, transition, next as StepItem);
                            STTable.AddRowToBegin(row);
                        }
                        else foreach (Item nextItem in next.NextItems())
                            {
                                StepItem step = nextItem as StepItem;
                                row = new STTableRow(previous as StepItem, transition, step);
                                STTable.AddRowToBegin(row);
                            }
                    }
                    else// иначе
                        foreach (Item p in previous.PreviousItems())
                        {
                            // The source is neither a step nor the start, so the items one level
                            // before it act as sources, and start sources again go to the front.
                            StepItem pItem = p as StepItem;
                            if (pItem.ItemType == SFC.Enumerators.ItemType.STEP)
                            {
                                next = transition.NextItem();
                                // Если этого блок не блок деления
                                if (next.ItemType == SFC.Enumerators.ItemType.STEP || next.ItemType == SFC.Enumerators.ItemType.START)
                                {
                                    row = new STTableRow(pItem, transition, next as StepItem);
                                    STTable.AddRow(row);
                                }
                                else foreach (Item nextItem in next.NextItems())
                                    {
                                        StepItem step = nextItem as StepItem;
                                        row = new STTableRow(pItem, transition, step);
                                        STTable.AddRow(row);
                                    }
                            }
                            else if (pItem.ItemType == SFC.Enumerators.ItemType.START)
                            {
                                next = transition.NextItem();
                                // Если этого блок не блок деления
                                if (next.ItemType == SFC.Enumerators.ItemType.STEP || next.ItemType == SFC.Enumerators.ItemType.START)
                                {
                                    row = new STTableRow(pItem, transition, next as StepItem);
                                    STTable.AddRowToBegin(row);
                                }
                                else foreach (Item nextItem in next.NextItems())
                                    {
                                        StepItem step = nextItem as StepItem;
                                        row = new STTableRow(pItem, transition, step);
                                        STTable.AddRowToBegin(row);
                                    }
                            }
                        }
                }
                // Заполнить таблицу TimeOuts
                // Сохранить время неактивности блока START
                times[0] = (Canvas.Data.AllShapes.Find(new Predicate<Shape>(isStartBlock)) as StepItem).TimeOut;
                // Сотрировать и сохранить все остальные выдержки
                {
                    // Takes the trailing digits of the name, so step Q7 stores its timeout at
                    // times[7]; Validate has kept every number below maxNStep, which keeps the
                    // index in range.
                    Regex reg = new Regex(@"\d\d*$");
                    foreach (Shape s in Canvas.Data.AllShapes.FindAll(new Predicate<Shape>(isStepBlock)))
                    {
                        times[int.Parse(reg.Match((s as StepItem).Name).ToString())] = (s as StepItem).TimeOut;
                    }
                    // Сохранить сформированные выдержки
                    STTable.TimeOuts = times;

                    // Too many rows is an error found after Validate; the table is then neither
                    // sent on nor saved.
                    if (STTable.SSTable.Count > maxNTR)
                    {
                        // The row count is known only here, so this error comes after Validate.
                        // Dropping the table makes the method return false below.
                        errors.Add(new ValidatingMessage(null, SFC.Enumerators.MessageType.ERROR, "Maximal cout of trantition rules is: " +maxNTR ));
                        STTable = null;
                    }
                }
            }
            else STTable = null;// иначе вернуть null;

            // Если есть отслиживающие объекты -> вызвать метод показа сообщений
            fireEvent(this.errors, this.warnings, STTable);

            // Если разрешается сохранить фаил -> сохранить
            if (STTable != null && Program.openFromTelretia)
                if (STTable.ToMMFile() == false) return false;
                else return true;
            else return false;
        }
    }
}
