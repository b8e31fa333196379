/*
 * Base for view models that report property changes and expose validation messages through
 * IDataErrorInfo. Subclasses call UpdateErrors with a property name and value to check that
 * property's DataAnnotations attributes, which fills or clears the _errors dictionary the indexer
 * reads; each subclass defines Error itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace PPProLib_02
{
    [ComVisible(true)]
    public abstract class ModelBase : INotifyPropertyChanged, IDataErrorInfo
    {

        #region イベント
        // エラー表示
        [ComVisible(true)]
        public abstract string Error { get; }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Returns the stored message, or null when the property has no entry, which IDataErrorInfo
        /// binding treats as valid.
        /// </summary>
        [ComVisible(true)]
        public string this[string propertyName]
        {
            get
            {
                // 変更されたプロパティとエラー連想配列に登録されている要素との照合
                return _errors.ContainsKey(propertyName) ? _errors[propertyName] : null;
            }
        }

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(
                    this,
                    new PropertyChangedEventArgs(propertyName)
                );
            }
        }
        [ComVisible(true)]
        protected readonly Dictionary<string, string> _errors = new Dictionary<string, string>();
        /// <summary>
        /// 属性を持つプロパティの値を検証してエラー内容を登録/削除するメソッド
        /// </summary>
        /// <param name="name">プロパティ名</param>
        /// <param name="value">検証する値</param>
        [ComVisible(true)]
        protected void UpdateErrors(string name, object value)
        {
            // ValidateProperty throws on the first failing attribute, so only that message is
            // kept; any other exception is stored as the message too. A passing value removes the
            // entry, and no PropertyChanged is raised here.
            try
            {
                // 検証コンテキストにプロパティ名をセットしてプロパティの値を検証
                var context = new ValidationContext(this, null, null) { MemberName = name };
                Validator.ValidateProperty(value, context);

                // エラー連想配列に登録されていたらエラー登録を削除する
                _errors.Remove(name);
            }
            catch (Exception ex)
            {
                // 違反していたらその違反内容のエラーを登録する
                _errors[name] = ex.Message;
            }

        }

    }
}
