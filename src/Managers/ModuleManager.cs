/*
 * Works out which modules a show's firing cues need and shapes them for a report. GetNeededModules
 * loads the show's firing cues, drops those whose module type is bilusocnDC24A, and buckets the
 * rest into CuesByArea by area number. GetModulesForReport reruns it and then splits each area
 * bucket by position. CuesByArea is shared state on the singleton and is replaced on every
 * GetNeededModules call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeRel.Database;
using ZalbeRel.DataModel;

namespace ZalbeRel.Managers
{
    public class ModuleManager
    {
        DatabaseManager database = DatabaseManager.Instance;

        /// <summary>
        /// Indexed by area number; areas with no cues hold null, so readers must skip null slots.
        /// </summary>
        public List<List<CueDataClass>> CuesByArea;
        /// <summary>
        /// The modules the show needs, one per area and position of its firing cues (as
        /// GetNeededModules selects and orders them), each with its cue numbers and cue record IDs.
        /// A null and an empty position are the same: no position.
        /// </summary>
        internal List<ModuleDataClass> GetModulesForReport(ShowDataClass show)
        {
            GetNeededModules(show);
            List<ModuleDataClass> modules = new List<ModuleDataClass>();
            foreach (List<CueDataClass> areaCues in CuesByArea)
            {
                if (areaCues == null)
                {
                    continue;
                }
                // GroupBy keeps groups in order of first appearance, so with the descending cue
                // sort the module holding the highest cue in an area comes first; every cue in a
                // group shares the area taken from First.
                foreach (IGrouping<string, CueDataClass> positionCues in areaCues.GroupBy(cue => cue.Position ?? ""))
                {
                    modules.Add(new ModuleDataClass
                    {
                        Area = positionCues.First().Area,
                        Position = positionCues.Key,
                        CueNumbers = positionCues.Select(cue => cue.Cue).ToArray(),
                        CueRecIDs = positionCues.Select(cue => cue.RecID).ToArray()
                    });
                }
            }
            return modules;
        }

        public void GetNeededModules(ShowDataClass show)
        {
            CuesByArea = new List<List<CueDataClass>>();
            List<CueDataClass> cuesWithModules = database.AllFiringCues(show);
            cuesWithModules = cuesWithModules.FindAll(x => x.Module().moduleType() != ModuleType.bilusocnDC24A);
            // Orders by area ascending, then by cue descending within an area.
            cuesWithModules.Sort(delegate (CueDataClass cue1, CueDataClass cue2)
            {
                int areaCompare = cue1.Area.CompareTo(cue2.Area);
                if (areaCompare == 0)
                {
                    return cue2.Cue.CompareTo(cue1.Cue);
                }
                return areaCompare;
            });

            foreach (CueDataClass cue in cuesWithModules)
            {
                // Pads with nulls up to the area index, so a first cue in area 2 gives null, null,
                // then its list.
                while (CuesByArea.Count <= cue.Area)
                {
                    CuesByArea.Add(null);
                }
                if (CuesByArea[cue.Area] == null)
                {
                    CuesByArea[cue.Area] = new List<CueDataClass>();
                }
                CuesByArea[cue.Area].Add(cue);
            }
        }
        public static readonly ModuleManager manager = new ModuleManager();
    }
}
