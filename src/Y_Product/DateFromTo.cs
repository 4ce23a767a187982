/*
 * Keeps one shared date range for two Survey instances, an output one and an input one, and copies
 * every change of either bound into both, raising PropertyChanged so a bound view can update. The
 * dates are only copied here. Recalculation happens when Refresh is called, which recomputes both
 * surveys without saving the context first.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Y_Product
{

    //统计业务
    public class DateFromTo : INotifyPropertyChanged
    {
		private Survey	m_outputSurvey;
        private Survey m_inputSurvey;
        private DateTime dateFrom;
		private DateTime dateTo;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		private void OnPropertyChanged( PropertyChangedEventArgs e )
		{
			if( this.PropertyChanged != null )
				PropertyChanged( this, e );
		}
        
		public DateFromTo(Survey output, Survey input, DateTime? dateFrom)
		{
			if (output == null || input == null)
				throw new ArgumentNullException("Output Survey or input Survey cannnot be null!");
			m_outputSurvey = output;
            m_inputSurvey = input;
			// Assigned through the properties, not the fields, so both surveys receive the start
			// date; a null argument falls back to a fixed default start.
			this.DateFrom = dateFrom.HasValue ? dateFrom.Value : new DateTime(2015, 1, 1);
			this.DateTo   = DateTime.Today;
		}

        public DateTime DateFrom
        { 
            get{return this.dateFrom;}
            set{
            	this.dateFrom = value;
            	
            	m_outputSurvey.DateFrom = this.dateFrom;
				m_inputSurvey.DateFrom = this.dateFrom;
				
				OnPropertyChanged(new PropertyChangedEventArgs("DateFrom"));
            }    
        }
		
		public DateTime DateTo 
		{
			get{return this.dateTo;}
        	set{
        		this.dateTo = value;
        		
            	m_outputSurvey.DateTo = this.dateTo;
				m_inputSurvey.DateTo = this.dateTo;
				
				OnPropertyChanged(new PropertyChangedEventArgs("DateTo"));
        	}
		}

        public void Refresh()
        {
            m_outputSurvey.Refresh(false);
            m_inputSurvey.Refresh(false);
        }
    }
}
