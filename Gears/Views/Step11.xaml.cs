/*
 * Drives an iterative pinion-sizing screen: the page shows the computed centre distance, a
 * crushing or bending stress check and the tooth count. It then repeats module selection until the
 * tooth count settles. The constructor asks Calculator.setPinionTeeth once; on 1 it shows the
 * final result at once, otherwise it starts a background thread running loop. Each round, loop
 * recomputes form factor and module, posts UI updates, and then sleeps until continue_ClickedAsync
 * interrupts it. All calculations go through shared static state in Data and Pinion. Every UI
 * change from the worker is marshalled with Device.BeginInvokeOnMainThread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Gears.Models;
using Gears.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gears.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Step11 : ContentPage
    {
        /// <summary>
        /// Number of completed rounds of loop, shown in iterations; stays 0 when the constructor
        /// takes the immediate-result path.
        /// </summary>
        int counter;
        /// <summary>
        /// Passed to Calculator.RoundOff for every displayed number.
        /// </summary>
        private readonly int precision = 3;
        /// <summary>
        /// Worker running loop; only created when the first setPinionTeeth call does not return 1.
        /// </summary>
        Thread sleepingThread;
        /// <summary>
        /// Set by the Yes/No alert; proceed_ClickedAsync reads teeth_enter only when it is true.
        /// </summary>
        bool answer;

        public Step11()
        {
            InitializeComponent();
            proceed.BackgroundColor = Color.FromHex("#6ba3ff");
            zi_m.Completed += (s, e2) =>
            {
                module_choice.Focus();
            };
            module_choice.Completed += (s, e2) =>
            {
                module_choice.Unfocus();
            };
            teeth_enter.Completed += (s, e2) =>
            {
                teeth_enter.Unfocus();
            };
            // Clearing first makes the next assignment a change from empty, so any TextChanged
            // handler on zi_m runs for the stored value even if the entry already held that text.
            zi_m.Text = "";
            zi_m.Text = Data.Zi_m.ToString();
            
            // A result of 1 skips iteration entirely: the continue button is hidden and the final
            // view is shown with counter 0.
            if (Calculator.setPinionTeeth() == 1)
            {
                proceed.IsVisible = true;
                continue_loop.IsVisible = false;
                disp();
                return;
            }
            sleepingThread = new Thread(loop);
            sleepingThread.Start();
        }
        void disp()
        {
            // Runs on the UI thread because it touches controls and shows an alert.
            Device.BeginInvokeOnMainThread(async () =>
            {
                zpvals.Text = "Assumed value of Number of teeth on pinion and the new value are equal";
                moduleList.IsVisible = false;
                zpvals.IsVisible = true;
                num_itr.Text = "Results obtained in:";
                itr.IsVisible = true;
                iterations.Text = counter.ToString();
                Invisible.IsVisible = true;
                power.IsVisible = true;
                module_choice.IsVisible = false;
                module_choice1.IsVisible = true;
                // displayAsync and OnAlertYesNoClicked only queue their work and return, so these
                // awaits finish at once and proceed becomes visible before the alert is answered.
                await displayAsync();
                await OnAlertYesNoClicked();
                proceed.IsVisible = true;
            });
        }
        void loop()
        {
            // Cleared either when setPinionTeeth reports something other than 0 or when the
            // truncated new tooth count equals the current one.
            Boolean decision = true;
            Device.BeginInvokeOnMainThread(async () =>
            {
                await displayAsync();
            });
            while (decision)
            {
                Calculator.setFormFactor();
                Calculator.setModule();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Compares against the unrounded Newzp, while the stop test below truncates
                    // it. For example, Teeth_num 20 and Newzp 20.4 show "less than" here, yet
                    // (int)20.4 == 20 ends the loop.
                    if (Data.Teeth_num < Data.Newzp)
                    {
                        zpvals.Text = "Assumed value of Number of teeth on pinion is less than New value";
                    }
                    else if (Data.Teeth_num > Data.Newzp)
                    {
                        zpvals.Text = "Assumed value of Number of teeth on pinion is greater than New value";
                    }
                    else
                    {
                        zpvals.Text = "Assumed value of Number of teeth on pinion and the new value are equal";
                    }
                    ZI_M.IsVisible = true;
                    module_sel.IsVisible = true;
                    await continue_loop.FadeTo(1, 300);
                    continue_loop.IsVisible = true;
                });
                // Blocks the worker until continue_ClickedAsync calls Interrupt. An Interrupt
                // issued before the thread reaches Sleep is delivered when it next blocks, so the
                // wake-up is not lost.
                try
                {
                    Thread.Sleep(Timeout.Infinite);
                }
                catch (ThreadInterruptedException)
                {
                }
                catch (ThreadAbortException)
                {
                    Console.WriteLine("Thread '{0}' aborted.",
                        Thread.CurrentThread.Name);
                }
                counter++;
                // Any result other than 0 ends iteration after this round.
                decision = (Calculator.setPinionTeeth() == 0) ? true : false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    iterations.Text = counter.ToString();
                    itr.IsVisible = true;
                });
                if (Data.Teeth_num == (int)Data.Newzp)
                {
                    decision = false;
                }
                // Truncation, not rounding: Newzp 20.9 becomes 20 teeth for the next round.
                Data.Teeth_num = (int)Data.Newzp;
            }
            // Runs once after the loop ends. It shows the final state and offers the user a chance
            // to enter a different zp.
            Device.BeginInvokeOnMainThread(async () =>
            {
                zpvals.Text = "Assumed value of Number of teeth on pinion and the new value are equal";
                moduleList.IsVisible = false;
                zpvals.IsVisible = true;
                num_itr.Text = "Final Result obtained in: ";
                Invisible.IsVisible = true;
                module_choice.IsVisible = false;
                module_choice1.IsVisible = true;
                await displayAsync();
                await OnAlertYesNoClicked();
                proceed.IsVisible = true;
            });
        }
        async void continue_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                // An unparsable module leaves the worker asleep, so the user must enter a number
                // before the next round starts.
                Data.Module1 = Convert.ToDouble(module_choice.Text);
                module_choice1.Text = module_choice.Text;
            }
            catch (Exception)
            {
                return;
            }
            ZI_M.IsVisible = false;
            await continue_loop.FadeTo(0, 300);
            continue_loop.IsVisible = false;
            // Wakes loop from its infinite sleep so it can count the round and recompute the
            // pinion teeth with the new Data.Module1.
            sleepingThread.Interrupt();
        }

        /// <summary>
        /// Contains no await of its own, so callers resume as soon as the work is queued; the
        /// calculation and animations run later on the UI thread.
        /// </summary>
        async Task displayAsync()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                Calculator.setCentreDistance();
                centre_distance.Text = Calculator.RoundOff(Data.CentreDistance, precision).ToString();
                // The branch below chooses one check by hardness. Bhn above 350 is tested for
                // crushing; Bhn of exactly 350 falls to the bending test.
                Calculator.checkFailures();
                if (Pinion.Bhn > 350)
                {
                    crushing_stress.Text = Calculator.RoundOff(Data.Crushing_stress, precision).ToString();
                    crushing_stress.IsVisible = true;
                    bend_stress.IsVisible = false;
                    // Strict comparison: a stress equal to the allowed value is reported as
                    // failing.
                    if (Data.Crushing_stress < Pinion.Sigmac)
                    {
                        crushing_result.TextColor = Color.Green;
                        crushing_result.HorizontalTextAlignment = TextAlignment.Center;
                        crushing_result.Text = "It is safe in crushing Test ";
                        // Pulses the verdict to 1.5x and back over about 1.5 s in total.
                        await crushing_result.ScaleTo(1.5, 750, Easing.SpringIn);
                        await crushing_result.ScaleTo(1.0, 750, Easing.SpringOut);
                    }
                    else
                    {
                        crushing_result.TextColor = Color.Red;
                        crushing_result.HorizontalTextAlignment = TextAlignment.Center;
                        crushing_result.Text = "It is failing in crushing Test ";
                        await crushing_result.ScaleTo(1.5, 750, Easing.SpringIn);
                        await crushing_result.ScaleTo(1.0, 750, Easing.SpringOut);
                    }
                }
                else
                {
                    bending_stress.Text = Calculator.RoundOff(Data.Bending_stress, precision).ToString();
                    crsh_stress.IsVisible = false;
                    bending_stress.IsVisible = true;
                    if (Data.Bending_stress < Pinion.Sigmab)
                    {
                        bending_result.TextColor = Color.Green;
                        bending_result.HorizontalTextAlignment = TextAlignment.Center;
                        bending_result.Text = "It is safe in Bending Test ";
                        await bending_result.ScaleTo(1.5, 750, Easing.SpringIn);
                        await bending_result.ScaleTo(1.0, 750, Easing.SpringOut);
                    }
                    else
                    {
                        bending_result.TextColor = Color.Red;
                        bending_result.HorizontalTextAlignment = TextAlignment.Center;
                        bending_result.Text = "It is failing in Bending Test ";
                        await bending_result.ScaleTo(1.5, 750, Easing.SpringIn);
                        await bending_result.ScaleTo(1.0, 750, Easing.SpringOut);
                    }
                }
                // Set only after the verdict animation has finished, because the lambda awaits it
                // first.
                teeth_num.Text = Calculator.RoundOff(Data.Teeth_num, precision).ToString();
            });
        }
        void zi_m_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Empty or non-numeric text throws here. The catch then leaves Data.Zi_m and the
                // shown module list unchanged.
                Data.Zi_m = Convert.ToDouble(zi_m.Text);
                Calculator.setModule();
                // Assumes setModule left at least three entries in Module_choice. An out-of-range
                // index is caught below like a parse failure.
                moduleList.Text = "Modules availble: " + Data.Module_choice[0] + ", " + Data.Module_choice[1] + ", " + Data.Module_choice[2];
                moduleList.IsVisible = true;
                // Defaults the chosen module to the first available one and mirrors it into the
                // read-only copy.
                module_choice.Text = Data.Module_choice[0].ToString();
                module_choice1.Text = module_choice.Text;
            }
            catch (Exception)
            {
                return;
            }
        }

        async void proceed_ClickedAsync(object sender, EventArgs e)
        {
            try
            {
                await proceed.ScaleTo(1.1, 150, Easing.CubicInOut);
                await proceed.ScaleTo(1, 150, Easing.CubicInOut);
                if (answer)
                {
                    // Math.Round uses banker's rounding, so 20.5 gives 20 and 21.5 gives 22. Bad
                    // input is ignored, keeping the previous Data.Teeth_num.
                    try
                    {
                        Data.Teeth_num = (int)Math.Round(Convert.ToDouble(teeth_enter.Text));
                    }
                    catch
                    {
                    }
                }
                // Any exception from the animations or navigation is swallowed, leaving the user
                // on this page.
                await Navigation.PushAsync(new Result(), true);
            }
            catch (Exception)
            {
                return;
            }
        }

        async Task OnAlertYesNoClicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // DisplayAlert returns true for "Yes"; answer is written here only after the user
                // responds.
                answer = await DisplayAlert("Change zp", "Would you like to change the value of zp?", "Yes", "No");
                if (answer)
                {
                    zp_enter.IsVisible = true;
                }
                else
                {
                    zp_enter.IsVisible = false;
                }
            });
        }
    }
}
