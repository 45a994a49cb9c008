using Draberix.Framework.Core.TestTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Framework.Core.Dynamic
{
    /// <summary>
    /// Typed list of DictionaryDynamicObject that adds overloads taking object,
    /// Predicate&lt;object&gt; or Func&lt;object, ...&gt;, so callers without the element type can
    /// search, sort and aggregate. Each overload hides, and does not override, the base member of
    /// the same name.
    /// </summary>
    public class DictionaryDynamicObjectCollection : List<DictionaryDynamicObject>
    {

        /// <summary>
        /// 將指定的項目新增到 T:System.Collections.Generic.List`1 的結尾。
        /// </summary>
        /// <param name="item">
        /// 要加入到 T:System.Collections.Generic.List`1 之結尾的項目。 對於參考型別，項目值可以是 null。
        /// </param>
        /// <exception cref="Exception">T:System.NotSupportedException:
        /// T:System.Collections.Generic.List`1當前已固定大小特性為真。
        /// </exception>
        [DraberixTestMethod]
        public void Add(object item)
        {
            // The "as" cast turns any item that is not a DictionaryDynamicObject into null, so a
            // wrong type is stored as a null entry instead of throwing.
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            base.Add(tmpDic);
        }

        /// <summary>
        /// 將指定集合的項目新增到 T:System.Collections.Generic.List`1 的結尾。
        /// </summary>
        /// <param name="collection">應該新增到 T:System.Collections.Generic.List`1 之完整性的項目集合。
        /// 此集合自身不能是 null，但是它可能包含 「null」 元素，如果類型 T 是參考型別。
        /// </param>
        /// <exception cref="Exception">T:System.NotSupportedException: T:System.Collections.Generic.List`1當前
        /// 已固定大小的屬性為真。<paramref name="collection" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public void AddRange(IEnumerable<object> collection)
        {
            // Each element is cast with "as", so an element that is not a DictionaryDynamicObject
            // is stored as a null entry. A null collection throws ArgumentNullException.
            IEnumerable<DictionaryDynamicObject> tmpColl = collection.Select(o => o as DictionaryDynamicObject).ToList();
            base.AddRange(tmpColl);
        }

        /// <summary>
        /// 確定某元素是否在 T:System.Collections.Generic.List`1 中。
        /// </summary>
        /// <returns>
        /// 如果在 T:System.Collections.Generic.List`1 中找到 <paramref name="item" />，則為 true；否則為 false。
        /// </returns>
        /// <param name="item">要在 T:System.Collections.Generic.List`1 中定位的物件。 對於參考型別，該值可以為
        /// null。
        /// </param>
        [DraberixTestMethod]
        public bool Contains(object item)
        {
            // Any other type becomes null, so this answers whether the list holds a null entry,
            // not whether it holds the given object.
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            return base.Contains(tmpDic);
        }

        /// <summary>
        /// 判斷集合中是否存在符合指定謂詞之條件的項目。
        /// </summary>
        /// <param name="match">用來定義項目所要搜尋之條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="match" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public bool Exists(Predicate<object> match)
        {
            // Predicate<object> is accepted where Predicate<DictionaryDynamicObject> is expected
            // through delegate contravariance, so the predicate sees each record typed as object.
            return base.Exists(match);
        }

        /// <summary>
        /// 搜尋集合中符合指定謂詞之條件的第一個項目，然後傳回該項目。
        /// </summary>
        /// <returns>
        /// 如果有的話，是傳遞給 <paramref name="match" /> 傳回 true 的集合的第一個項目。類型的預設值如果沒有找
        /// T 到這類的項目。
        /// </returns>
        /// <param name="match">用來定義項目所要搜尋之條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="match" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public object Find(Predicate<object> match)
        {
            // Returns null when nothing matches, which cannot be told apart from a matching null
            // entry.
            return base.Find(match);
        }

        /// <summary>
        /// 搜尋所有符合指定述詞所定義之條件的項目。
        /// </summary>
        /// <returns>
        /// T:System.Collections.Generic.List`1指定謂詞所定義之條件符合的包含所有的項目。如果沒有找到符合的項目，
        /// 則為空的 T:System.Collections.Generic.List`1。
        /// </returns>
        /// <param name="match">用來定義項目所要搜尋之條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="match" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public List<DictionaryDynamicObject> FindAll(Predicate<object> match)
        {
            // The result is a new list; removing from it leaves this collection unchanged.
            return base.FindAll(match);
        }

        /// <summary>
        /// 搜尋符合指定謂詞指定條件的元素，並傳回整個 T:System.Collections.Generic.List`1中第一次的項目從零開始
        /// 的索引。
        /// </summary>
        /// <returns>
        /// 中項目的零為基礎的索引，如果 T:System.Collections.Generic.List`1 中找到與謂詞所定義條件相符合的元素；
        /// 否則，為 -1。
        /// </returns>
        /// <param name="match">用來定義項目所要搜尋之項目條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="match" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public int FindIndex(Predicate<object> match)
        {
            // Returns -1 when nothing matches.
            return base.FindIndex(match);
        }

        /// <summary>
        /// 搜尋符合指定條件的元素的，從指定索引中紀錄到終點的集合，並傳回第一次發生的整個集合從零為基礎的索引。
        /// </summary>
        /// <returns>
        /// 中項目的零為基礎的索引，最後開始 <paramref name="startIndex" /> 並延伸至最後一個項目，如果找到的元
        /// 素符合指定謂詞所定義條件；否則，-1。
        /// </returns>
        /// <param name="startIndex">搜尋的索從零開始基礎的開始索引。</param>
        /// <param name="match">用來定義項目所要搜尋之項目條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="pridecate" /> 為 null。-或- <paramref name="startIndex" />
        /// 是超出範圍的 T:System.Collections.Generic.List`1。
        /// </exception>
        [DraberixTestMethod]
        public int FindIndex(int startIndex, Predicate<object> match)
        {
            // startIndex may equal Count, which searches an empty range and returns -1; a larger
            // value throws ArgumentOutOfRangeException.
            return base.FindIndex(startIndex, match);
        }

        /// <summary>
        /// 搜尋符合指定述詞所定義之條件項目，並傳回內包含指定數目之元素 T:System.Collections.Generic.List`1時
        /// 第一次發生的整個集合從零為基礎的索引。
        /// </summary>
        /// <returns>
        /// 中項目的零為基礎的索引，開始 <paramref name="startIndex" /> 並延伸 <paramref name="count" />指定的元素
        /// 數，如果找到的少於符合指定謂詞所定義條件的項目；否則，-1。
        /// </returns>
        /// <param name="startIndex">搜尋的索從零開始基礎的開始索引。</param>
        /// <param name="count">在部分搜尋之內的要素數。</param>
        /// <param name="match">用來定義項目所要搜尋之項目條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="pridecate" /> 為 null。-或- <paramref name="startIndex" /> 是超出範圍的 T:System.Collections.Generic.List`1。
        /// - 或 -<paramref name="startIndex" /> 和 <paramref name="count" /> 並非是表示集合中的區段。
        /// </exception>
        [DraberixTestMethod]
        public int FindIndex(int startIndex, int count, Predicate<object> match)
        {
            // The range startIndex..startIndex+count-1 must lie inside the list, otherwise
            // ArgumentOutOfRangeException is thrown.
            return base.FindIndex(startIndex, count, match);
        }

        /// <summary>
        /// 搜尋一組符合指定謂詞所定義條件的項目，然後傳回最後一次發生的項目。
        /// </summary>
        /// <returns>
        /// 相符項目的最後一次發生（如果有的話）否則為 T 中的預設值類型。
        /// </returns>
        /// <param name="match">用來判別項目是否符合的 T:System.Predicate`1 符合的委派。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="pridecate" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public object FindLast(Predicate<object> match)
        {
            // Searches from the end and returns null when nothing matches.
            return base.FindLast(match);
        }

        /// <summary>
        /// 搜尋指定條件的元素的完整與最後一個終端之間的集合，並傳回最後一個整個的指定謂詞所定義的集合從零開始的
        /// 索引。
        /// </summary>
        /// <returns>
        /// 中項目的零為基礎的索引，或最後開始 <paramref name="startIndex" /><paramref name="startIndex" /> 並延
        /// 伸至最後一個項目中的最前面一個項目，如果如果符合謂詞所定義條件的項目 T:System.Collections.Generic.List`1；
        /// 否則，-1。
        /// </returns>
        /// <param name="match">用來定義項目所要搜尋之項目條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="match" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public int FindLastIndex(Predicate<object> match)
        {
            // Returns the index of the last match, or -1 when nothing matches.
            return base.FindLastIndex(match);
        }

        /// <summary>
        /// 搜尋一組指定條件之元素的集合從最前面到包含前一個元素的指定索引，並傳回最後一個整個集合和從零開始的索引。
        /// </summary>
        /// <returns>
        /// 中項目的零為基礎的索引，下一個開始 <paramref name="startIndex" /> 並延伸到第一個項目符合謂詞所定義條
        /// 件的 T:System.Collections.Generic.List`1，如果找到；否則，-1。
        /// </returns>
        /// <param name="startIndex">搜尋（向後）的零為基礎的索引。</param>
        /// <param name="match">用來定義項目所要搜尋之項目條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="pridecate" /> 為 null。-或- <paramref name="startIndex" />
        /// 是超出範圍的 T:System.Collections.Generic.List`1。
        /// </exception>
        [DraberixTestMethod]
        public int FindLastIndex(int startIndex, Predicate<object> match)
        {
            // Searches backward from startIndex to 0. For example, with startIndex 3 the indexes
            // 3, 2, 1 and 0 are tested in that order.
            return base.FindLastIndex(startIndex, match);
        }

        /// <summary>
        /// 搜尋指定條件的元素的集合從指定索引到該索引的指定計數，並傳回最後一個整個集合指定述詞所定義的從零開始的
        /// 索引。
        /// </summary>
        /// <returns>
        /// 最後一個項目符合謂詞所定義條件的 T:System.Collections.Generic.List`1 的以零為基礎的索引，如果找到；否
        /// 則，-1。。
        /// </returns>
        /// <param name="startIndex">搜尋（向後）的零為基礎的索引。</param>
        /// <param name="count">第 <paramref name="startIndex" /> 搜尋要包含的部分。</param>
        /// <param name="match">用來定義項目所要搜尋之項目條件的 T:System.Predicate`1 委派。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="pridecate" /> 為 null。
        /// -或- <paramref name="startIndex" /> 是超出範圍的 T:System.Collections.Generic.List`1。- 或 -
        /// <paramref name="startIndex" /> and <paramref name="count" /> 並非是表示集合中的區段。
        /// </exception>
        [DraberixTestMethod]
        public int FindLastIndex(int startIndex, int count, Predicate<object> match)
        {
            // Searches backward over count elements ending at startIndex. For example, startIndex
            // 5 with count 3 tests indexes 5, 4 and 3.
            return base.FindLastIndex(startIndex, count, match);
        }

        /// <summary>
        /// 依照系統慣例返回符合一組指定條件序列的第一個元素。
        /// </summary>
        /// <returns>
        /// 符合 Specified 謂詞之條件的 Input 序列中的第一個元素，如果沒有這類的元素則傳回 Default(TSource)。
        /// </returns>
        /// <param name="predicate">用來測試每一個項目是否具備條件的 T:System.Func`2 函式。</param>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException:
        /// <paramref name="predicate" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public object First(Func<object, bool> predicate)
        {
            // Enumerable.First throws InvalidOperationException when nothing matches, including on
            // an empty list, and does not return a default value. The copy means a predicate that
            // changes this list does not break the enumeration.
            var result = this.ToArray().ToList();
            return result.First(c => predicate(c));
        }

        /// <summary>
        /// 對 T:System.Collections.Generic.List`1 的每個元素執行指定動作。
        /// </summary>
        /// <param name="action">要對每個元素執行的 T:System.Action`1 委派。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException:
        /// T:System.Collections.Generic.List`1 中的元素已修改。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="action" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public void ForEach(Action<object> action)
        {
            // If the action adds or removes elements, List.ForEach throws
            // InvalidOperationException.
            base.ForEach(action);
        }

        /// <summary>
        /// 搜尋指定的物件，並傳回整個起始元素之 T:System.Collections.Generic.List`1中第一個項目的索引為零。
        /// </summary>
        /// <returns>
        /// 中項目的零為基礎的索引，如果找到 <paramref name="item" /> 中 List<T>，則為 -1 否則。
        /// </returns>
        /// <param name="item">要在 T:System.Collections.Generic.List`1 中定位的物件。 對於參考型別，該值可以為
        /// null。
        /// </param>
        [DraberixTestMethod]
        [System.Runtime.TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
        public int IndexOf(object item)
        {
            // Any non-record argument becomes null, so this gives the index of the first null
            // entry, or -1.
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            return base.IndexOf(tmpDic);
        }

        /// <summary>
        /// 搜尋指定的物件，並傳回第一個項目從指定從零開始的索引到包含 T:System.Collections.Generic.List`1的最後一
        /// 個項目發生的整個之間的從零開始的索引。
        /// </summary>
        /// <returns>
        /// 的次數第一 <paramref name="item" /> 中的項目零為基礎的索引，下一個開始 <paramref name="index" /> 並延
        /// 伸至最後一個項目 T:System.Collections.Generic.List`1，如果找到；否則，則為 -1。
        /// </returns>
        /// <param name="item">要在 T:System.Collections.Generic.List`1 中定位的物件。 對於參考型別，該值可以為
        /// null。
        /// </param>
        /// <param name="index">搜尋以零為起始的開始索引。</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// T:System.ArgumentOutOfRangeException: <paramref name="index" /> 大於 T:System.Collections.Generic.List`1
        /// 的索引，它不是在集合中現有索引。
        /// </exception>
        [DraberixTestMethod]
        public int IndexOf(object item, int index)
        {
            // Searches forward from index to the end; index equal to Count is allowed and returns
            // -1.
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            return base.IndexOf(tmpDic, index);
        }

        /// <summary>
        /// 搜尋指定的物件，並傳回一個項目從指定指定的數量 T:System.Collections.Generic.List`1中，包含在指定索引為
        /// 的項目零為基礎的索引之間的索引。
        /// </summary>
        /// <returns>
        /// 的次數第一的從零開始的索引 <paramref name="item" /> 中開始 <paramref name="index" /> 並含有 <paramref name="count" />
        /// 中 List<T> 的元素，如果找到；否則-1。。
        /// </returns>
        /// <param name="item">要在 T:System.Collections.Generic.List`1 中定位的物件。 對於參考型別，該值可以為
        /// null。
        /// </param>
        /// <param name="index">搜尋以零為起始的開始索引。</param>
        /// <param name="count">在包含要搜尋的部分的元素數 T:System.Collections.Generic.List`1。</param>
        /// <exception cref="ArgumentOutOfRangeException">T:System.ArgumentOutOfRangeException:
        /// <paramref name="index" /> 不是在集合中現有索引。- 或 -<paramref name="count" /> 不是零以上的數字。 - 或
        /// -<paramref name="index" /> 和 <paramref name="count" /> 並非是表示集合中的區段。 - 或 - <paramref name="index" />
        /// 大於 T:System.Collections.Generic.List`1 的索引
        /// </exception>
        [DraberixTestMethod]
        public int IndexOf(object item, int index, int count)
        {
            // Searches count elements starting at index, and the range must fit inside the list.
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            return base.IndexOf(tmpDic, index, count);
        }

        /// <summary>
        /// 在 T:System.Collections.Generic.List`1 中，於指定的索引所在之處插入項目。
        /// </summary>
        /// <param name="index"><paramref name="item" /> 應該插入的以零為起始的索引.</param>
        /// <param name="item">要插入的物件。 對於參考型別，該值可以為 null。
        /// </param>
        /// <exception cref="Exception">T:System.NotSupportedException: T:System.Collections.Generic.List`1
        /// 是唯讀。- 或 -T:System.Collections.Generic.List`1 具有固定大小的屬性。
        /// 可傳遞到 <paramref name="index" /> 的最高鎖引是集合中的項目計數，而不是容量。
        /// </exception>
        /// <exception cref="IndexOutOfRangeException">T:System.ArgumentOutOfRangeException: <paramref name="index" />
        /// 小於零。- 或 - <paramref name="index" /> 大於 T:System.Collections.Generic.List`1 的索引。
        /// </exception>
        [DraberixTestMethod]
        public void Insert(int index, object item)
        {
            // index may range from 0 to Count; a non-record item is inserted as null.
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            base.Insert(index, tmpDic);
        }

        /// <summary>
        /// 在 T:System.Collections.Generic.List`1 中，於指定的索引所在之處插入項目集合。
        /// </summary>
        /// <param name="index">
        /// <paramref name="collection" /> 應該插入的以零為起始的索引。
        /// </param>
        /// <param name="collection">
        /// 集合，它應該插入到 T:System.Collections.Generic.List`1。
        /// 此集合自身不能是 null，但是它可能包含 「null」 元素，如果類型 T 是參考型別。
        /// </param>
        /// <exception cref="Exception">
        /// T:System.NotSupportedException: T:System.Collections.Generic.List`1 是唯讀。
        /// - 或 -T:System.Collections.Generic.List`1 具有固定大小的屬性。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="collection" /> 為 null。</exception>
        [DraberixTestMethod]
        public void InsertRange(int index, IEnumerable<object> collection)
        {
            // Each element is cast with "as", so an element that is not a DictionaryDynamicObject
            // is inserted as null. A null collection throws ArgumentNullException.
            List<DictionaryDynamicObject> tmpDic = collection.Select(o => o as DictionaryDynamicObject).ToList();
            base.InsertRange(index, tmpDic);
        }

        /// <summary>
        /// 依照系統慣例返回符合一組指定條件的序列中的最後一個元素。
        /// </summary>
        /// <returns>
        /// 符合指定謂詞之條件的 Input 序列中的最後一個元素。如果沒有這類的元素則傳回 Default(TSource)。
        /// </returns>
        /// <param name="predicate">用來測試每一個項目是否具備條件的 T:System.Func`2 函式。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="predicate" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public object Last(Func<object, bool> predicate)
        {
            // Enumerable.Last throws InvalidOperationException when nothing matches and does not
            // return a default value.
            var result = this.ToArray().ToList();
            return result.Last(c => predicate(c));
        }

        /// <summary>
        /// 搜尋指定的物件，並傳回整個起始元素之 T:System.Collections.Generic.List`1最後一個項目之零式的索引。
        /// </summary>
        /// <returns>
        /// 最後一次項目的零為基礎的索引，如果找到的 T:System.Collections.Generic.List`1，否則 <paramref name="item" />
        /// 為 -1。
        /// </returns>
        /// <param name="item">要在 T:System.Collections.Generic.List`1 中定位的物件。 對於參考型別，該值可以為
        /// null。
        /// </param>
        [DraberixTestMethod]
        public int LastIndexOf(object item)
        {
            // Searches a copy, so the indexes match this list only as long as it is not changed
            // after the call.
            var result = this.ToArray().ToList();
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            return result.LastIndexOf(tmpDic);
        }

        /// <summary>
        /// 搜尋指定的物件，並傳回最後一個項目從包含指定索引為整個開始零的索引到起始元素 T:System.Collections.Generic.List`1
        /// 的最後一次項目式的索引。 <paramref name="item" />。
        /// </summary>
        /// <returns>
        /// 的次數最後一個項目的與以零為基礎的索引在 <paramref name="item" /> 之前或包含在 <paramref name="index" />，
        /// 如果找到的元素； T:System.Collections.Generic.List`1 否則-1。
        /// </returns>
        /// <param name="item">要在 T:System.Collections.Generic.List`1 中定位的物件。 對於參考型別，該值可以為
        /// null。
        /// </param>
        /// <param name="index">向後搜尋以零為起始的開始索引。</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// T:System.ArgumentOutOfRangeException: <paramref name="index" /> 大於 T:System.Collections.Generic.List`1
        /// 的索引，它不是在集合中現有索引。
        /// </exception>
        [DraberixTestMethod]
        public int LastIndexOf(object item, int index)
        {
            // Searches backward from index toward 0 inclusive. index must be below Count when the
            // list is not empty.
            var result = this.ToArray().ToList();
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            return result.LastIndexOf(tmpDic, index);
        }

        /// <summary>
        /// 搜尋指定的物件，並傳回最後一個項目從包含指定數目之項目之次數的從零開始的索引到起始元素 T:System.Collections.Generic
        /// .List`1 中最後一次項目中之零為基礎的索引。
        /// </summary>
        /// <returns>
        /// 的次數的從零開始最後一個索引 <paramref name="item" /> 是否包含在 <paramref name="count" /> 之範圍內的元素
        /// 並結束 <paramref name="index" />，如果找到；否則，-1。
        /// </returns>
        /// <param name="item">要在 T:System.Collections.Generic.List`1 中定位的物件。 對於參考型別，該值可以為
        /// null。
        /// </param>
        /// <param name="index">向後搜尋以零為起始的開始索引。</param>
        /// <param name="count">包含要搜尋之部分的元素數。</param>
        /// <exception cref="ArgumentOutOfRangeException">T:System.ArgumentOutOfRangeException:
        /// <paramref name="index" /> 不是在 T:System.Collections.Generic.List`1 中的現有索引。 - 或 -<paramref name="count" />
        /// 是小於的 <paramref name="index" /> zero. - 或 -<paramref name="index" /> 和 <paramref name="count" />
        /// 並非是表示集合中的區段。
        /// </exception>
        [DraberixTestMethod]
        public int LastIndexOf(object item, int index, int count)
        {
            // Searches backward over count elements ending at index. For example, index 5 with
            // count 2 tests indexes 5 and 4.
            var result = this.ToArray().ToList();
            DictionaryDynamicObject tmpDic = item as DictionaryDynamicObject;
            return result.LastIndexOf(tmpDic, index, count);
        }

        /// <summary>
        /// 返回輸入序列的最後一個元素；如果序列為空或如果在序列中沒有元素符合所指定的條件，則返回預設值。
        /// </summary>
        /// <returns>
        /// 符合 Input 序列中的最後一個元素，如果指定的序列為空或如果在該序列中沒有元素符合所指定的條件，則傳回
        /// Default(TSource)。<paramref name="predicate" /> 包含陽極氧化的條件。
        /// </returns>
        /// <param name="predicate">用來測試每一個項目是否具備條件的 T:System.Func`2 函式。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="predicate" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public object LastOrDefault(Func<object, bool> predicate)
        {
            // Returns null both when nothing matches and when the last match is a null entry.
            var result = this.ToArray().ToList();
            return result.LastOrDefault(predicate);
        }

        /// <summary>
        /// 返回序列中符合指定條件的元素數量。
        /// </summary>
        /// <returns>
        /// Int64，表示序列中符合指定謂詞之條件的元素數量。
        /// </returns>
        /// <param name="predicate">用來測試每一個項目是否具備條件的 T:System.Func`2 函式。</param>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="predicate" /> 為 null。
        /// - 或 -計數會超出 T:System.Int64.MaxValue。
        /// </exception>
        [DraberixTestMethod]
        public long LongCount(Func<object, bool> predicate)
        {
            // The result is a long, so the count is not limited to Int32.MaxValue.
            var result = this.ToArray().ToList();
            return result.LongCount(predicate);
        }
        /// <summary>
        /// 調用轉換函式之後，返回 Nullable<T> Null 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換 Nullable<T> Null 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException:
        /// <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public decimal? Max(Func<object, decimal?> selector)
        {
            // Null selector results are skipped; returns null when the list is empty or every
            // value is null.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 Decimal 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換 Decimal 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public decimal Max(Func<object, decimal> selector)
        {
            // Non-nullable Max throws InvalidOperationException on an empty list, not only when
            // the selector is null.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 nullable Double 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換 nullable Double 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">
        /// T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException:
        /// <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public double? Max(Func<object, double?> selector)
        {
            // Null selector results are skipped; returns null when no value remains.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 Double 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換 Double 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException:
        /// <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public double Max(Func<object, double> selector)
        {
            // NaN counts as smaller than every other value, so it is returned only if all values
            // are NaN. Throws on an empty list.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 nullable Single 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換 nullable Single 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">
        /// T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public float? Max(Func<object, float?> selector)
        {
            // Null selector results are skipped; returns null when no value remains.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 Single 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換 Single 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public float Max(Func<object, float> selector)
        {
            // Throws InvalidOperationException when the list is empty.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 nullable Int64 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已調用投影函式 Nullable<T> Null 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public int? Max(Func<object, int?> selector)
        {
            // Returns null on an empty list instead of throwing.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 Int64 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已調用投影函式 Nullable<T> Null 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public int Max(Func<object, int> selector)
        {
            // Throws InvalidOperationException when the list is empty.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 nullable Int64 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換 nullable Int64 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public long? Max(Func<object, long?> selector)
        {
            // Returns null on an empty list or when every value is null.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回 Int64 值序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換 Int64 值序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public long Max(Func<object, long> selector)
        {
            // Throws InvalidOperationException when the list is empty.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }
        /// <summary>
        /// 調用轉換函式之後，返回通用序列的最大值。
        /// </summary>
        /// <returns>
        /// 已轉換通用序列的最大值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <typeparam name="TResult">序列中值的型別。</typeparam>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public TResult Max<TResult>(Func<object, TResult> selector) where TResult : new()
        {
            // Compares with Comparer<TResult>.Default, so TResult must implement IComparable,
            // otherwise ArgumentException is thrown. On an empty list a reference-type TResult
            // gives null and a value type throws.
            var result = this.ToArray().ToList();
            return result.Max(selector);
        }

        /// <summary>
        /// 調用轉換函式之後，返回通用序列的最小值。
        /// </summary>
        /// <returns>
        /// 已轉換通用序列的最小值。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <typeparam name="TResult">序列中值的型別。</typeparam>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public TResult Min<TResult>(Func<object, TResult> selector) where TResult : new()
        {
            // Same comparison rules as the generic Max; the new() constraint does not help the
            // comparison.
            var result = this.ToArray().ToList();
            return result.Min(selector);
        }

        /// <summary>
        /// 根據鍵選取器，依升序排列序號中的項目。
        /// </summary>
        /// <returns>
        /// 一個 System.Linq.IOrderedEnumerable`1，其中它的標記 source 之元素是根據 keySelector 依升序排列。
        /// </returns>
        /// <param name="keySelector">用來擷取每一個要素的索引鍵的 T:System.Func`2。</param>
        /// <typeparam name="TKey">通過 keySelector 所傳回鍵的型別.</typeparam>
        /// <exception cref="Exception">
        /// T:System.InvalidOperationException: Source 不包含任何項目。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="keySelector" />
        /// 為 null。
        /// </exception>
        [DraberixTestMethod]
        public IOrderedEnumerable<object> OrderBy<TKey>(Func<object, TKey> keySelector)
        {
            // Sorting is deferred and stable and runs over a snapshot, so later changes to this
            // list do not affect the result.
            var result = this.ToArray().ToList();
            return result.OrderBy(keySelector);
        }

        /// <summary>
        /// 將 T:System.Collections.Generic.List`1 中符合指定謂詞所定義條件的所有項目移除。
        /// </summary>
        /// <returns>
        /// 由此項作業移除的項目數。如果找不到符合 <paramref name="match" /> 部分的項目，此方法會傳回 0 二、。
        /// </returns>
        /// <param name="match">用來定義要從 T:System.Collections.Generic.List`1 移除項目之條件的 T:System.Predicate`1
        /// 委派。
        /// </param>
        /// <exception cref="Exception">T:System.NotSupportedException: T:System.Collections.Generic.List`1
        /// 是唯讀。- 或 -T:System.Collections.Generic.List`1 具有固定大小的屬性。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="match" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public int RemoveAll(Predicate<object> match)
        {
            // Returns the number of entries removed, 0 when none match.
            return base.RemoveAll(match);
        }

        /// <summary>
        /// 使用指定的比較述詞來排列整個 T:System.Collections.Generic.List`1中的項目。
        /// </summary>
        /// <param name="comparison">
        /// 比較項目時使用的 T:System.Comparison`1。
        /// </param>
        /// <exception cref="Exception">T:System.NotSupportedException:
        /// T:System.Collections.Generic.List`1 具有固定大小的屬性。
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// 防止設定器。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="comparison" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public void Sort(Comparison<object> comparison)
        {
            // List.Sort is unstable, so entries that compare equal may change their relative
            // order.
            base.Sort(comparison);
        }

        /// <summary>
        /// 使用預設比較子將整個 T:System.Collections.Generic.List`1中的元素進行排序。
        /// </summary>
        /// <param name="comparer">
        /// 在估計每一個項目時所要使用的 T:System.Collections.Generic.IComparer`1 實作。- 或 - 若為 null
        /// 則使用元素類型 T 的預設比較子 T:System.Collections.Generic.Comparer`1.Default。
        /// </param>
        /// <exception cref="Exception">
        /// T:System.InvalidOperationException: <paramref name="comparer" /> 為 null，而且物件類型 T 沒有提供 T:System.IComparable`1
        /// 泛型介面的預設比較子。
        /// 或 T:System.Collections.Generic.List`1具有固定大小的屬性。
        /// </exception>
        [DraberixTestMethod]
        public void Sort(IComparer<object> comparer)
        {
            // A null comparer uses Comparer<DictionaryDynamicObject>.Default, which fails unless
            // the records implement IComparable.
            base.Sort(comparer);
        }

        /// <summary>
        /// 使用指定的比較器排序 類型的整個清單中的項目。
        /// </summary>
        /// <param name="index">要排序之範圍的以零為起始的起始索引。</param>
        /// <param name="count">要排序的範圍中的元素數目。</param>
        /// <param name="comparer">
        /// 當比較項目時使用的 T:System.Collections.Generic.IComparer`1 ，
        /// 或 若為 null 則使用元素類型 T 的預設比較子 T:System.Collections.Generic.Comparer`1.Default。
        /// </param>
        /// <exception cref="ArguementException">
        /// <paramref name="comparer" /> 為 null，而且物件類型 T 沒有提供 T:System.IComparable`1 泛型介面的預設比較
        /// 子。
        /// 或 T:System.Collections.Generic.List`1 具有固定大小的屬性。
        /// - 或 -<paramref name="index" /> 和 <paramref name="count" /> 並非是
        /// T:System.Collections.Generic.List`1 之中的有效範圍。
        /// </exception>
        [DraberixTestMethod]
        public void Sort(int index, int count, IComparer<object> comparer)
        {
            // Only the count elements starting at index are sorted; the range must fit inside the
            // list.
            base.Sort(index, count, comparer);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// nullable Decimal 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.OverflowException: 總計會產生溢位。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public decimal? Sum(Func<object, decimal?> selector)
        {
            // Null values are skipped, and an empty list sums to 0, not null.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// Decimal 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// - 或 -結果太大而無法在緩衝區內表示。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public decimal Sum(Func<object, decimal> selector)
        {
            // An empty list sums to 0; decimal overflow throws OverflowException.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// nullable Double 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">
        /// T:System.OverflowException: 總計會產生溢位。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException:
        /// <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public double? Sum(Func<object, double?> selector)
        {
            // Null values are skipped; the sum can become infinity instead of throwing.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// Double 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// - 或 -產生的總計數太大而無法在緩衝區內表示。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public double Sum(Func<object, double> selector)
        {
            // An empty list sums to 0; the sum can become infinity instead of throwing.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// nullable Single 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.OverflowException: 總計會產生溢位。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public float? Sum(Func<object, float?> selector)
        {
            // Null values are skipped; an empty list sums to 0.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// Single 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">
        /// T:System.InvalidOperationException: Source 不包含任何項目。
        /// - 或 -產生的總計數太大而無法在緩衝區內表示。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public float Sum(Func<object, float> selector)
        {
            // An empty list sums to 0; the sum can become infinity instead of throwing.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// nullable Int32 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.OverflowException: 總計會產生溢位。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException:
        /// <paramref name="selector" /> 為 null。
        /// </exception>
        public int? Sum(Func<object, int?> selector)
        {
            // Adds in checked arithmetic, so overflow throws OverflowException. Null values are
            // skipped.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// Int32 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">T:System.InvalidOperationException: Source 不包含任何項目。
        /// - 或 -產生的總計數太大而無法在緩衝區內表示。
        /// </exception>
        /// <exception cref="ArgumentException">T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public int Sum(Func<object, int> selector)
        {
            // Adds in checked arithmetic, so a total beyond Int32.MaxValue throws
            // OverflowException.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// nullable Int64 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">
        /// T:System.OverflowException: 總計會產生溢位。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public long? Sum(Func<object, long?> selector)
        {
            // Adds in checked arithmetic; null values are skipped.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 呼叫每個元素中要投影之序列的轉換函式並求和。
        /// </summary>
        /// <returns>
        /// Int64 值的總計數。
        /// </returns>
        /// <param name="selector">用來投射每一個項目的轉換函式。</param>
        /// <exception cref="Exception">
        /// T:System.InvalidOperationException: Source 不包含任何項目。
        /// - 或 -產生的總計數太大而無法在緩衝區內表示。
        /// </exception>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="selector" /> 為 null。
        /// </exception>
        [DraberixTestMethod]
        public long Sum(Func<object, long> selector)
        {
            // Adds in checked arithmetic; an empty list sums to 0.
            var result = this.ToArray().ToList();
            return result.Sum(selector);
        }

        /// <summary>
        /// 返回輸入序列的第一個元素；如果序列為空或如果在序列中沒有元素符合所指定的條件，則返回預設值。
        /// </summary>
        /// <returns>
        /// Source 序列中的第一個元素，如果指定的序列為空或如果在該序列中沒有元素符合所指定的條件，則傳回 Default(TSource)。
        /// </returns>
        /// <param name="predicate">用來測試每一個項目是否具備條件的 T:System.Func`2 函式。</param>
        /// <exception cref="ArgumentException">
        /// T:System.ArgumentNullException: <paramref name="predicate" /> 為 null。
        /// </exception>

        [DraberixTestMethod]
        public object FirstOrDefault(Predicate<object> predicate)
        {
            var result = this.ToArray().ToList();
            // The lambda wraps the Predicate so it fits the Func that Enumerable.FirstOrDefault
            // expects. Returns null when nothing matches.
            return result.FirstOrDefault(c => predicate(c));
        }
    }
}
