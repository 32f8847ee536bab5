/*
 * Base view for one answer component of a question. It inflates a shared layout, hides its title,
 * hint and comment box, and wires a `CommentView` whose visibility follows selection and component
 * type. Subclasses override the empty `SetText`, `Select` and `DeSelect` hooks and call
 * `OnSelected`, `OnDeselected` and `OnInputChanged`. Those methods show or hide the comment and
 * raise the events the owning question view forwards.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Models;
using System.Collections.Generic;

namespace Leviathan.Droid
{
    public class USComponentView : LinearLayout
    {
        public USQuestion questionData;
        public USComponent componentData;

        public TextView componentTitleText;
        public TextView componentHintText;
        public LinearLayout answerLayout;

        public CommentView commentView;
        /// <summary>
        /// Subclasses fill this while being built; the question view reads it right after
        /// construction to chain focus between inputs.
        /// </summary>
        public List<EditText> InputViews = new List<EditText>();

        public event Action<USComponentView> ComponentSelected;
        public event Action<USComponentView> ComponentDeSelected;
        public event Action<USComponentView, string> InputChanged;
        public event Action<USComponentView, string> CommentChanged;
        public event Action<USComponentView> MicButtonClicked;

        public USComponentView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs)
        {
            this.componentData = componentData;
            this.questionData = questionData;

            // Inflating with this view as root attaches the layout, so `Initialize` can find its
            // children.
            Inflate(context, Resource.Layout.uscomponent, this);

            Initialize(previousAnswer);
        }

        public void Initialize(USAnswer previousAnswer)
        {
            componentTitleText = FindViewById<TextView>(Resource.Id.component_text);
            componentTitleText.Visibility = ViewStates.Gone;

            componentHintText = FindViewById<TextView>(Resource.Id.component_hint_text);
            componentHintText.Visibility = ViewStates.Gone;

            commentView = FindViewById<CommentView>(Resource.Id.explanation_edit_text);
            commentView.Visibility = ViewStates.Gone;

            commentView.SetHint(componentData.ExplanationPrompt);
            commentView.micButtonClicked += () => {
                OnMicButtonClicked();
            };
            commentView.MaxValue = componentData.MaxLength;
            commentView.MinValue = componentData.MinLength;

            // A saved explanation is shown only when a previous answer exists, `MaxLength` is
            // positive, and the type is neither "Text" nor "EmpName".
            if (previousAnswer != null && componentData.MaxLength > 0 && componentData.ComponentType != "Text" && componentData.ComponentType != "EmpName")
            {
                commentView.SetText(previousAnswer.Explanation);
                commentView.Visibility = ViewStates.Visible;
            }

            // Copied from the question once; later changes to the question are not picked up.
            commentView.IsInvalidMinLength = questionData.IsInvalidMinLength;

            // Typed comment text reaches listeners through `CommentChanged`.
            commentView.commentTextChanged += (string newComment) =>
            {  
               CommentChanged?.Invoke(this, newComment);  
            };
            

            answerLayout = FindViewById<LinearLayout>(Resource.Id.component_layout);
        }

        /// <summary>
        /// No-op in the base class; subclasses supply behaviour.
        /// </summary>
        public virtual void SetText(string text)
        {
        }

        public virtual void Select()
        {
        }

        public virtual void DeSelect()
        {
        }

        /// <summary>
        /// Uses the same rule as the constructor for showing the comment, without needing a
        /// previous answer; then notifies listeners.
        /// </summary>
        public void OnSelected()
        {
            if (componentData.MaxLength > 0 && componentData.ComponentType != "Text" && componentData.ComponentType != "EmpName")
            {
                commentView.Visibility = ViewStates.Visible;
            }
         
            ComponentSelected?.Invoke(this);
        }

        public void OnDeselected()
        {
            // The comment is hidden on every deselect, whatever the component type.
            commentView.Visibility = ViewStates.Gone;

            ComponentDeSelected?.Invoke(this);        
        }

        /// <summary>
        /// For "CheckBox" components with `MaxLength` &gt; 0, an input of "1" shows the comment and
        /// any other value hides it. The input is passed on in every case.
        /// </summary>
        public void OnInputChanged(string newInput)
        {
            if (componentData.ComponentType == "CheckBox" && componentData.MaxLength > 0)
            {
                // When the option is unchecked, hide the comment again.
                if (newInput == "1")
                {
                    commentView.Visibility = ViewStates.Visible;
                }
                else
                {
                    commentView.Visibility = ViewStates.Gone;
                }
            }

            InputChanged?.Invoke(this, newInput);      
        }

        /// <summary>
        /// Raises the same event as the comment handler wired in `Initialize`.
        /// </summary>
        public void OnCommentChanged(string newComment)
        {
            CommentChanged?.Invoke(this, newComment); 
        }

        public void OnMicButtonClicked()
        {
            MicButtonClicked?.Invoke(this);    
        }

       
    }
}
