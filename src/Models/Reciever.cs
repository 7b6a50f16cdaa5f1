/*
 * Pairs a Header and a Body for one recipient address and simulates resolving how mail to it can
 * be encrypted. A resolve task waits a random 500 to 3000 ms, picks a random EncryptionMode and
 * writes the outcome into Header, and for Secure also into Body. RunEncryptionResolveTask starts
 * the first task or, while the mode is still Unresolved, another one, and the task sets that flag
 * itself when it draws Unresolved. All tasks share the one CancellationTokenSource made in the
 * constructor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;


namespace Models
{
    public class Reciever
    {
        private CancellationTokenSource _cancelTokenSource;
        private Task _resolveTask;

        public Reciever()
        {
            Body = new Body(WebsafePinMode.SMS);
            Header = new Header(EncryptionMode.Unresolved);
            _cancelTokenSource = new CancellationTokenSource();
            _resolveTask = null;
        }

        public Reciever(string email) : this()
        {
            Header.Text = email;
        }

        /// <summary>
        /// The chained constructor stores the email in Header.Text before any task starts, and the
        /// task also receives it directly.
        /// </summary>
        public Reciever(string email, bool startResolveTask) : this(email)
        {
            if(startResolveTask)
            {
                _resolveTask = ResolveEncrytionTask(email);
            }
            
        }

        public Header Header { get; set; }

        public Body Body { get; set; }

        /// <summary>
        /// Write-only; false does nothing. Once a task exists, only an Unresolved header leads to a
        /// new one, so settled modes are not resolved again.
        /// </summary>
        public bool RunEncryptionResolveTask
        {
            set
            {
                if (value)
                {
                    if (_resolveTask == null)
                    {
                        _resolveTask = ResolveEncrytionTask(Header.Text);
                    }
                    else
                    {
                        switch (Header.EncryptionMode)
                        {
                            case EncryptionMode.Unresolved:
                                _resolveTask = ResolveEncrytionTask(Header.Text);
                                break;
                            case EncryptionMode.UnresolvedError:
                                break;
                            case EncryptionMode.Secure:
                                break;
                            case EncryptionMode.Insecure:
                                break;
                        }                       
                    }
                }
            }
        }

        private EncryptionMode GetRandomEncryptionMode()
        {
            // Seeding each Random from a new Guid's hash gives calls made in quick succession
            // different seeds.
            var rnd = new Random(Guid.NewGuid().GetHashCode());
            // Next excludes its upper bound, so num runs from 1 to 4 and the default case is not
            // reached.
            var num = rnd.Next(1, 5);

            switch (num)
            {
                case 1:
                    return EncryptionMode.Unresolved;
                case 2:
                    return EncryptionMode.UnresolvedError;
                case 3:
                    return EncryptionMode.Secure;
                case 4:
                    return EncryptionMode.Insecure;
                default:
                    return EncryptionMode.Unresolved;
            }
        }

        private EncryptionType GetRandomEncryptionType()
        {
            var rnd = new Random(Guid.NewGuid().GetHashCode());
            // Yields 2 to 6, cast directly, so which type comes out depends on the enum's numeric
            // values.
            var num = rnd.Next(2, 7);
            return (EncryptionType) num;
        }

        private int GetRandomThreadSleepTime()
        {
            var rnd = new Random(Guid.NewGuid().GetHashCode());
            return rnd.Next(500, 3001);
        }

        private Task ResolveEncrytionTask(string email)
        {
            // The token only stops the task if it is cancelled before the task starts; LongRunning
            // marks the work as blocking, here in Sleep.
            return Task.Factory.StartNew(() =>
            { 
                System.Threading.Thread.Sleep(GetRandomThreadSleepTime());

                
                var mode = GetRandomEncryptionMode();
                // The type is written before Header.EncryptionMode below because the Secure
                // tooltip reads it when the mode changes; Visibility false clears Body's header
                // text.
                if (mode == EncryptionMode.Secure)
                {
                    Header.EncryptionType = GetRandomEncryptionType();
                    Body.Visibility = false;
                }
                else if (mode == EncryptionMode.Unresolved)
                {
                    // Header.EncryptionMode still holds the previous mode here, so when that is
                    // Unresolved a further task starts before this one assigns its result.
                    RunEncryptionResolveTask = true;
                }

                Header.EncryptionMode = mode;

            }, _cancelTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Current);
        }
    }
}
