/*
 * Firestore record for a firing module, plus the arithmetic that turns an area and cue number into
 * an integer fire code. The module type is chosen from the record ID alone. Base code, cue gap and
 * area gap each depend on that type. IRCode combines them, and the all-fire and rapid helpers pass
 * fixed or enum cue numbers through IRCode.
 */
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class HardwareDataClass : BaseDataClass
    {
        [FirestoreProperty]
        public string Name { get; set; }
        [FirestoreProperty]
        public int Cues { get; set; }

//        bilusocnDC24A: cue (specific cue), area (1-255), 128 gap of cues, 4096 gap of area
//        all fire code = 14 - CUE13, rapid fire code = 15 - CUE 14 (CUE14 is actually fired), shots rackets = 16 - CUE15

        public ModuleType moduleType()
        {
            // Only one specific record ID is treated as bilusocnDC24A; every other record is
            // generic4.
            if (this.RecID == "JoZ1bS3Z5WlLr7yVoSGB")
            {
                return ModuleType.bilusocnDC24A;
            }
            return ModuleType.generic4;
        }

        private int baseCode()
        {
            switch (this.moduleType())
            {
                case ModuleType.bilusocnDC24A:
                    return 1501233024;
                default:
                    return 25776;
            }
        }
        public int cueGap()
        {
            switch (this.moduleType())
            {
                case ModuleType.bilusocnDC24A:
                    return 128;
                default:
                    return 128;
            }
        }
        public int areaGap()
        {
            switch (this.moduleType())
            {
                case ModuleType.bilusocnDC24A:
                    return 4096;
                default:
                    return 0;
            }
        }
        public int IRCode(int area, int cue)
        {
            switch (this.moduleType())
            {
                case ModuleType.bilusocnDC24A:
                    // Example: area 1, cue 1 gives -(1501233024 - 4096 - 0) = -1501228928. Each
                    // further cue adds 128 to the result, and each further area adds 4096, so
                    // every code on this path is negative.
                    return -(baseCode() - (area * this.areaGap()) - ((cue * this.cueGap()) - this.cueGap()));
                default:
                    // Example: area 2, cue 3 gives 25776 + 512 + 3 = 26291. areaGap and cueGap are
                    // not used on this path.
                    return baseCode() + (area * 256) + cue;
            }
        }

        public int AllFireCode(int area)
        {
            // All-fire reuses IRCode with cue number 14 in the given area.
            return IRCode(area, 14);
        }

        public int RapidFireCode(int area)
        {
            return IRCode(area, 15);
        }

        /// <summary>
        /// Same as AllFireCode(area), except the enum's numeric value is used as the cue number.
        /// </summary>
        public int AllFireCode(int area, DC24ARapid rapid)
        {
            return IRCode(area, (int)rapid);
        }
        /// <summary>
        /// The enum's numeric value becomes the cue number, and tenths is added to the finished
        /// code, so passing 3 raises the code by 3.
        /// </summary>
        public int RapidFireCode(int area, DC24ARapid rapid, int tenths)
        {
            return IRCode(area, (int)rapid) + tenths;
        }
    }
}
