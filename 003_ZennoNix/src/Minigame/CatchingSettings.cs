/*
 * Holds a mutable set of catching parameters as doubles: fish weight, species strength and
 * aggressiveness, rod power and action, reel drag, line strength, starting line length and
 * starting fish strength. Each one starts at a preset default and is exposed through a plain
 * get/set property that does no validation.
 */
namespace Minigame
{
    public class CatchingSettings
    {
        /// <summary>
        /// The defaults describe a fish of weight 5, strength 5 and aggressiveness 0.5, a rod of
        /// power and action 2, and a starting line of 20.
        /// </summary>
        private double m_fishWeight = 5;
        private double m_speciesStrength = 5;
        private double m_speciesAggressiveness = 0.5;
        private double m_rodPower = 2;
        private double m_rodAction = 2;
        private double m_reelDrag = 0.1;
        private double m_lineStrength = 2;
        private double m_startingLineLength = 20;
        private double m_startingFishStrength = 1;

        /// <summary>
        /// The parameterless constructor keeps the field defaults, so any property left unset reads
        /// back its preset value.
        /// </summary>
        public CatchingSettings() { }
        public double fishWeight {
            get { return m_fishWeight; }
            set { m_fishWeight = value; }
        }

        public double speciesStrength {
            get { return m_speciesStrength; }
            set { m_speciesStrength = value; }
        }
        public double speciesAggressiveness {
            get { return m_speciesAggressiveness; }
            set { m_speciesAggressiveness = value; }
        }
        public double rodPower {
            get { return m_rodPower; }
            set { m_rodPower = value; }
        }
        public double rodAction {
            get { return m_rodAction; }
            set { m_rodAction = value; }
        }
        public double reelDrag {
            get { return m_reelDrag; }
            set { m_reelDrag = value; }
        }
        public double lineStrength {
            get { return m_lineStrength; }
            set { m_lineStrength = value; }
        }
        public double startingLineLength {
            get { return m_startingLineLength; }
            set { m_startingLineLength = value; }
        }
        /// <summary>
        /// Reads and writes m_startingFishStrength, whose default is 1.
        /// </summary>
        public double startingFishStrenght {
            get { return m_startingFishStrength; }
            set { m_startingFishStrength = value; }
        }
    }
}
