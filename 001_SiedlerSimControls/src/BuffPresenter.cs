/*
 * Binds one buff to its view. Initialize copies the buff's icon, title and tooltip text into the
 * view, and RemoveBuff announces the buff on the BuffRemoved event. A null constructor argument
 * throws ArgumentNullException.
 */
using SiedlerSim.Common;
using SiedlerSim.Common.Events;

namespace SiedlerSim.Controls
{
    public class BuffPresenter(
        IEventAggregator eventAggregator,
        Configuration configuration,
        Buff buff) : AbstractPresenter<IBuffView, BuffPresenter>
    {
        private readonly IEventAggregator eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

        private readonly Configuration configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));

        public Buff Buff { get; private set; } = buff ?? throw new ArgumentNullException(nameof(buff));

        public void Initialize()
        {
            View.Icon = configuration.Icons[Buff.IconNumber];
            View.ToolTipTitle = Buff.DisplayName;
            View.ToolTipText = Buff.ToolTipText;
        }

        public void RemoveBuff()
        {
            // Nothing is removed here; the buff is only published, and any removal is left to the
            // event's subscribers.
            this.eventAggregator.GetEvent<BuffRemoved>().Publish(Buff);
        }
    }
}
